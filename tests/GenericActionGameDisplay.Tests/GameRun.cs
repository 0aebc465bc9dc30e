using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GenericActionGameDisplay.Tests
{
    // Runs Game1 as Program starts it, with a player at the keyboard of the controller stand-in: a
    // script gives the keys held in each frame, after the game's own components have run. Saves go
    // to a folder of the run's own.
    class GameRun : GameComponent
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        static readonly Keys[] none = new Keys[0];
        // Finished games are kept, not disposed or finalized: that would shut down SDL and OpenAL,
        // which the controller stand-in and the sound of the later runs in this process use.
        static readonly List<Game1> finished = new List<Game1>();

        public readonly Game1 game;
        public readonly string storage = Path.Combine(Path.GetTempPath(), "gameRun" + Guid.NewGuid().ToString("N"));
        public readonly Stopwatch clock = Stopwatch.StartNew();
        IEnumerator<Keys[]> frames;
        Exception failure;
        int seconds;

        GameRun(Game1 game) : base(game)
        {
            this.game = game;
        }

        public Data.VariablesPerm variables { get { return (Data.VariablesPerm)get("myVariablesPerm"); } }
        public static object read(object owner, string name) { return owner.GetType().GetField(name, flags).GetValue(owner); }
        public string saveFile(string name) { return Path.Combine(storage, "ColoniesData", name); }
        public object get(string name) { return read(game, name); }
        public void invoke(string method) { typeof(Game1).GetMethod(method, flags).Invoke(game, null); }
        public void set(string name, object value) { typeof(Game1).GetField(name, flags).SetValue(game, value); }
        public StoryData.GameStoryCollection story { get { return (StoryData.GameStoryCollection)get("gameStory"); } }
        public CurrentDisplayManagers currentDM { get { return (CurrentDisplayManagers)get("currentDM"); } }
        public DrawableGameComponentMenuSystem menu { get { return (DrawableGameComponentMenuSystem)get("dgcMenuSystem"); } }
        public CurrentDisplayManagers.gameMainStateEnum state { get { return currentDM.gameMainState; } }
        public string phoneText { get { return string.Join("\n", ((List<DrawableGameComponentMenuSystem.spriteText>)read(menu, "spriteTextList")).Select(t => t.text)); } }
        public string screenText { get { return string.Join("\n", ((List<DisplayText>)get("mySpriteText")).Select(t => t.getText())); } }

        // Plays the script to its end; a failed assertion or a script longer than the time limit
        // stops the game and fails the test.
        public static GameRun play(Func<GameRun, IEnumerable<Keys[]>> script, int seconds = 90)
        {
            Game1 game = new Game1();
            GameRun run = new GameRun(game) { seconds = seconds };
            Environment.SetEnvironmentVariable("GAME_STORAGE_ROOT", run.storage);
            try
            {
                run.frames = script(run).GetEnumerator();
                game.Components.Add(run);
                game.Run();
                if (run.failure != null) throw new Exception("Script failed at " + run.clock.Elapsed, run.failure);
                if (run.clock.Elapsed.TotalSeconds > seconds) throw new TimeoutException("story " + run.story.currentStoryId() + ", " + run.state);
                return run;
            }
            finally
            {
                finished.Add(game);
                Environment.SetEnvironmentVariable("GAME_STORAGE_ROOT", null);
                Microsoft.Xna.Framework.GamerServices.Guide.answerMessageBox(null);
                if (Directory.Exists(run.storage)) Directory.Delete(run.storage, true);
            }
        }

        public override void Update(GameTime gameTime)
        {
            Keys[] keys = none;
            try
            {
                if (!frames.MoveNext()) { Game.Exit(); return; }
                keys = frames.Current;
            }
            catch (Exception e)
            {
                failure = e;
                Game.Exit();
            }
            if (clock.Elapsed.TotalSeconds > seconds) Game.Exit();
            Microsoft.Xna.Framework.GamerServices.VirtualGamePad.update(new KeyboardState(keys));
        }

        // Frames with nothing held until the condition holds.
        public IEnumerable<Keys[]> until(Func<bool> condition)
        {
            while (!condition()) yield return none;
        }

        public IEnumerable<Keys[]> hold(double seconds, params Keys[] keys)
        {
            Stopwatch held = Stopwatch.StartNew();
            while (held.Elapsed.TotalSeconds < seconds) yield return keys;
        }

        // A press of a button or trigger: held until the controller reads it down, then released
        // until it reads it up. The game may run several updates on one reading of the controller.
        public IEnumerable<Keys[]> press(Keys key)
        {
            foreach (bool down in new[] { true, false })
                do yield return down ? new[] { key } : none;
                while (isDown(key) != down);
        }

        static bool isDown(Keys key)
        {
            GamePadState pad = GamePad.GetState(PlayerIndex.One);
            switch (key)
            {
                case Keys.Enter: return pad.Buttons.A == ButtonState.Pressed;
                case Keys.B: return pad.Buttons.B == ButtonState.Pressed;
                case Keys.Tab: return pad.Buttons.Start == ButtonState.Pressed;
                default: return pad.Triggers.Left > .5f;
            }
        }

        // From the start-up videos to the main menu: A is pressed every second until the
        // controller is claimed and the save list is written.
        public IEnumerable<Keys[]> toMainMenu()
        {
            while (!File.Exists(saveFile("saveList.sav")))
                yield return clock.Elapsed.TotalSeconds % 1 < .3 ? new[] { Keys.Enter } : none;
            while (!(story.currentStoryId() == 1102 || story.currentStoryId() == 1002) || !screenText.Contains("Quit")) yield return none;
        }

        // Puts the reticle on the middle of the scenery that holds this examine id, as
        // BackgroundDisplayManager.checkTargetExamine finds it, once the room's sheets are loaded.
        public IEnumerable<Keys[]> aimAt(int examId)
        {
            Rectangle area = Rectangle.Empty;
            while (area.IsEmpty)
            {
                yield return none;
                BGStateData state = currentDM.backgroundDM.stateData.First(s => s.examineDataID == examId && s.isActive);
                Data.DisplayDataClips clip;
                currentDM.backgroundDM.masterCollection.displayLibrary.getClip(state.clipId, out clip);
                area = ((SpriteRectableDisplayManager)get("spriteRDM")).getSpriteRectangle(clip.myTextureMapName, clip.baseImageName, state.currentFrame);
                area.Location = clip.position.ToPoint();
            }
            currentDM.currentTarget = area.Center.ToVector2();
            yield return none;
        }

        // Moves a conversation's choice down with the stick until this one is highlighted.
        public IEnumerable<Keys[]> choose(int question)
        {
            foreach (Keys[] k in until(() => !(bool)get("delayTextDraw"))) yield return k;
            while (story.getCurrentQuestion() < question)
            {
                int from = story.getCurrentQuestion();
                while (story.getCurrentQuestion() == from) yield return new[] { Keys.S };
            }
            foreach (Keys[] k in press(Keys.Enter)) yield return k;
        }

        // On the phone's main page, moves the highlight to the entry of this name and takes it.
        public IEnumerable<Keys[]> openPhoneEntry(string name)
        {
            foreach (Keys[] k in until(() => phoneText.Contains("(Game Status - Paused)"))) yield return k;
            System.Collections.IList entries = (System.Collections.IList)read(menu, "menuItemList");
            int order = entries.Cast<DrawableGameComponentMenuSystem.menuItem>().Single(m => m.clipName == name).order;
            while ((int)read(menu, "selectPosition") != order)
                yield return new[] { (int)read(menu, "selectPosition") < order ? Keys.S : Keys.W };
            foreach (Keys[] k in press(Keys.Enter)) yield return k;
        }

        // Loads a story as Game1 does when a conversation passes on to it, the video player reset.
        public void loadStory(int id)
        {
            ((List<DisplayText>)get("mySpriteText")).Clear();
            string loop;
            set("delayTextDraw", true);
            set("pendingTextureLibraryId", story.loadStory(id, currentDM, variables, out loop));
            invoke("resetVideoPlayer");
        }
    }
}

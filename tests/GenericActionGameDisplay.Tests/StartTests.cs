using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GenericActionGameDisplay.Tests
{
    public class StartTests
    {
        // Runs after the game's own components each frame: holds A on the controller stand-in until
        // the controller is claimed and the save list exists, then waits for the main menu.
        class Player : GameComponent
        {
            public readonly Stopwatch clock = Stopwatch.StartNew();
            public string saveList;
            public int storyAtEnd = -1;
            public string menuText = "";

            public Player(Game game) : base(game) { }

            public override void Update(GameTime gameTime)
            {
                bool claimed = File.Exists(saveList);
                bool holdA = !claimed && clock.Elapsed.TotalSeconds % 1 < 0.3;
                Microsoft.Xna.Framework.GamerServices.VirtualGamePad.update(holdA ? new KeyboardState(Keys.Enter) : new KeyboardState());
                BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                StoryData.GameStoryCollection story = (StoryData.GameStoryCollection)typeof(Game1).GetField("gameStory", flags).GetValue(Game);
                List<DisplayText> text = (List<DisplayText>)typeof(Game1).GetField("mySpriteText", flags).GetValue(Game);
                menuText = string.Join("\n", text.Select(t => t.getText()));
                storyAtEnd = story.currentStoryId();
                if ((claimed && storyAtEnd == 1102 && menuText.Contains("Quit")) || clock.Elapsed.TotalSeconds > 90) Game.Exit();
            }
        }

        [Fact]
        public void startUpVideosRunThroughAndTheControllerReachesTheMainMenu()
        {
            string root = Path.Combine(Path.GetTempPath(), "gameStart" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_STORAGE_ROOT", root);
            try
            {
                // Not disposed as Program does: that would shut down the sound system that other tests
                // in this process use.
                Game1 game = new Game1();
                Player player = new Player(game) { saveList = Path.Combine(root, "ColoniesData", "saveList.sav") };
                game.Components.Add(player);
                game.Run();
                Assert.True(File.Exists(player.saveList));
                Assert.Equal(1102, player.storyAtEnd);
                Assert.Contains("Main Menu", player.menuText);
                Assert.Contains("Purchase Game", player.menuText);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_STORAGE_ROOT", null);
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }
    }
}

/*
 * Each test plays Game1 through GameRun.play with a script: an iterator that yields the keys held
 * in each frame and whose asserts run between frames, so any failure comes out of play. The
 * scripts begin with toMainMenu, then load a story directly, aim the reticle at examine ids, and
 * press keys until the game reports a state, story or text. They also set game fields, read the
 * game's saves and answer the Guide's message boxes. Parallel runs are turned off because each run
 * sets GAME_STORAGE_ROOT for the whole process and shares the static Guide, VirtualGamePad and
 * trial-mode state.
 */
using System.Collections.Generic;
using System.Linq;
using GenericActionGameDisplay.Data;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GenericActionGameDisplay.Tests
{
    // The jobs played through Game1 and the controller stand-in, with the README's keys.
    public class PlayTests
    {
        [Fact]
        public void startUpVideosRunThroughAndTheControllerReachesTheMainMenu()
        {
            // toMainMenu stops at story 1102 or 1002. Finding 1102 and "Purchase Game" here shows
            // that a fresh run opens on the trial main menu.
            GameRun run = GameRun.play(r => r.toMainMenu());
            Assert.Equal(1102, run.story.currentStoryId());
            Assert.Contains("Main Menu", run.screenText);
            Assert.Contains("Purchase Game", run.screenText);
        }

        // Training Room A once the lesson has given the hero the blaster (moved, then in cover
        // behind the crate), with the reticle aimed away from the robot.
        [Fact]
        public void blasterSpendsEnergyOnlyWhileFireIsHeldAndEachShieldPressSpendsACharge()
        {
            GameRun.play(blasterAndShield);
        }

        /// <summary>
        /// The asserts inside this iterator run between frames. An exception is stored by
        /// GameRun.Update and rethrown by play.
        /// </summary>
        static IEnumerable<Keys[]> blasterAndShield(GameRun run)
        {
            foreach (Keys[] k in run.toMainMenu()) yield return k;
            run.loadStory(100);
            // loadStory returns before the room is playable, so nothing is driven until the game
            // reports the Action state.
            foreach (Keys[] k in run.until(() => run.state == CurrentDisplayManagers.gameMainStateEnum.Action)) yield return k;
            HeroDisplayManager hero = run.currentDM.heroDM;
            foreach (Keys[] k in run.hold(.5, Keys.D)) yield return k;
            while (hero.basePosition.X > 340) yield return new[] { Keys.A };
            // Blaster and shield become available through the lesson, so the reads below wait
            // until both flags are set.
            foreach (Keys[] k in run.until(() => hero.heroStatus.canFire && hero.heroStatus.canChargeShield)) yield return k;
            // Up and Left are held together for one second to move the reticle away from the robot
            // before the energy is read.
            foreach (Keys[] k in run.hold(1, Keys.Up, Keys.Left)) yield return k;
            BatteryData battery = hero.currentBattery;
            int energy = battery.getCurrentEU();
            // One second with no keys held must leave the energy unchanged.
            foreach (Keys[] k in run.hold(1)) yield return k;
            Assert.Equal(energy, battery.getCurrentEU());
            while (battery.getCurrentEU() > 400) yield return new[] { Keys.C };
            int charges = battery.getChargesRemaining();
            // isDown reads the left trigger for Z, so press returns only after the trigger reads
            // down and then up again.
            foreach (Keys[] k in run.press(Keys.Z)) yield return k;
            foreach (Keys[] k in run.hold(1.5)) yield return k;
            foreach (Keys[] k in run.press(Keys.Z)) yield return k;
            // The two presses are separated by 1.5 seconds with nothing held, and each must spend
            // exactly one charge.
            Assert.Equal(charges - 2, battery.getChargesRemaining());
        }

        // Storage room A (story 3): the healing tube heals the hurt hero, then the door leads on to
        // story 5.
        [Fact]
        public void examiningTheHealingTubeHealsAndTheDoorLeadsToItsStory()
        {
            GameRun.play(healAndLeave);
        }

        static IEnumerable<Keys[]> healAndLeave(GameRun run)
        {
            foreach (Keys[] k in run.toMainMenu()) yield return k;
            run.loadStory(3);
            // Setting hp to 120 makes the hero hurt, so a full heal is visible as hp reaching
            // maxHp.
            run.currentDM.heroDM.hp = 120;
            foreach (Keys[] k in run.aimAt(14)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            // press returns once the controller reads A up, so the game has run several updates
            // and should already show the tube's UI.
            Assert.Equal(CurrentDisplayManagers.gameMainStateEnum.UI, run.state);
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            foreach (Keys[] k in run.until(() => run.state == CurrentDisplayManagers.gameMainStateEnum.Explore)) yield return k;
            Assert.Equal(run.currentDM.heroDM.maxHp, run.currentDM.heroDM.hp);
            // Id 12 is the door scenery. Two presses are needed: one examines it and one confirms.
            foreach (Keys[] k in run.aimAt(12)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            foreach (Keys[] k in run.until(() => run.story.currentStoryId() == 5)) yield return k;
        }

        // A cabinet of storage room A (story 3) holds a single data file, a soldier of training room
        // C (story 102) a fragment of one, and Niles' body there a battery.
        [Fact]
        public void searchingGivesSingleDataAndOneFragmentPerHotspot()
        {
            GameRun.play(search);
        }

        static IEnumerable<Keys[]> search(GameRun run)
        {
            foreach (Keys[] k in run.toMainMenu()) yield return k;
            run.loadStory(3);
            // The CoreSaveData is fetched once here and read again after loadStory(102), so the
            // checks below depend on that object staying the game's data.
            StoryData.CoreSaveData core = run.story.coreData;
            foreach (Keys[] k in run.aimAt(103)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            // Examining the cabinet is asynchronous, so the script waits until the data file
            // appears in dataList.
            foreach (Keys[] k in run.until(() => core.dataList.Count == 1)) yield return k;
            Assert.True(core.dataList[0].isUnlocked);
            Assert.Equal("Advanced Battery Info", core.dataList[0].dataName);
            // Confirming the found data opens the phone. "Continue:" is then accepted, and B is
            // pressed until the phone closes.
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            Assert.True(run.menu.isActive);
            foreach (Keys[] k in run.until(() => run.phoneText.Contains("Continue:"))) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            while (run.menu.isActive) foreach (Keys[] k in run.press(Keys.B)) yield return k;
            run.loadStory(102);
            foreach (Keys[] k in run.aimAt(100)) yield return k;
            // The soldier's reticle position is kept so that the same hotspot can be aimed at
            // again after its first search.
            Vector2 hotspot = run.currentDM.currentTarget;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            foreach (Keys[] k in run.until(() => core.getDataFragCount(100) == 1)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            Assert.Equal(CurrentDisplayManagers.gameMainStateEnum.Explore, run.state);
            // The hotspot is searched a second time. The state must stay Explore and the fragment
            // count must stay at 1.
            run.currentDM.currentTarget = hotspot;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            Assert.Equal(CurrentDisplayManagers.gameMainStateEnum.Explore, run.state);
            Assert.Equal(1, core.getDataFragCount(100));

            foreach (Keys[] k in run.aimAt(107)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            // The body's search result is read through reflection. The script waits until it has
            // entries before confirming.
            foreach (Keys[] k in run.until(() => ((SearchResultData)GameRun.read(run.currentDM, "searchData")).results.Count > 0)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            Assert.Equal(2, core.getNumberOfBatteries());
        }

        /// <summary>
        /// readSave deserializes a save from this run's storage folder with an XmlSerializer for T.
        /// It throws if the file is missing or does not hold a T.
        /// </summary>
        static T readSave<T>(GameRun run, string name)
        {
            using (FileStream file = File.OpenRead(run.saveFile(name)))
                return (T)new XmlSerializer(typeof(T)).Deserialize(file);
        }

        // The first checkpoint (story 200) saved in trial mode; then, the game bought through the
        // test's own call to the Guide stand-in, the full main menu loads that save.
        [Fact]
        public void checkpointSavesAndThePurchasedGameLoadsTheSaveFromTheMainMenu()
        {
            // Trial mode is restored even when the run fails, because Guide state is static and
            // later tests expect to start in trial.
            try
            {
                GameRun.play(saveAndLoad);
            }
            finally
            {
                Microsoft.Xna.Framework.GamerServices.Guide.setTrialModeForTest(true);
            }
        }

        static IEnumerable<Keys[]> saveAndLoad(GameRun run)
        {
            foreach (Keys[] k in run.toMainMenu()) yield return k;
            // The key item and the added energy are set before the checkpoint is saved. They are
            // asserted again after the save has been loaded.
            run.variables.addInventoryItem("OPP_KeyA");
            run.currentDM.heroDM.currentBattery.addEnergy(300);
            run.loadStory(200);
            foreach (Keys[] k in run.until(() => run.story.checkPointCurrentStatus == StoryData.GameStoryCollection.checkPointStatus.Complete)) yield return k;
            Assert.Contains("If you purchase this game", run.screenText);
            // The save list must record exactly one save with id 1. Its data file must resume at
            // story 102, not at the checkpoint's own story 200.
            BaseSaveDataElement list = readSave<BaseSaveDataElement>(run, "saveList.sav");
            Assert.Equal(1, list.lastSavedId);
            Assert.Equal(1, Assert.Single(list.saveDataList).id);
            Assert.Equal(102, readSave<StoryData.CoreSaveData>(run, "savedata1.sav").currentStory);
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            foreach (Keys[] k in run.until(() => run.story.currentStoryId() == 102)) yield return k;

            foreach (Keys[] k in run.press(Keys.Tab)) yield return k;
            Assert.True(run.menu.isActive);
            // In trial mode the phone opened with Tab lists no files to load.
            Assert.Empty(run.menu.loadFiles);
            while (run.menu.isActive) foreach (Keys[] k in run.press(Keys.B)) yield return k;

            Microsoft.Xna.Framework.GamerServices.Guide.setTrialModeForTest(false);
            // One empty frame lets the game run once in purchased mode before its base data is
            // reset and the full main menu (story 1002) is loaded.
            yield return new Keys[0];
            run.invoke("resetBaseGameData");
            run.loadStory(1002);
            // Option 4 of the full main menu leads to a list containing the save named "Training
            // Room - Niles Dead", and option 1 then loads it.
            foreach (Keys[] k in run.choose(4)) yield return k;
            foreach (Keys[] k in run.until(() => run.screenText.Contains("Training Room - Niles Dead"))) yield return k;
            foreach (Keys[] k in run.choose(1)) yield return k;
            foreach (Keys[] k in run.until(() => run.story.currentStoryId() == 102)) yield return k;
            Assert.True(run.variables.checkForInventory("OPP_KeyA"));
            Assert.Equal(700, run.currentDM.heroDM.currentBattery.getCurrentEU());

            // The phone's load list outlasts a visit to another of its lists.
            foreach (Keys[] k in run.press(Keys.Tab)) yield return k;
            // Load-Game and then Inventory are opened in turn, each shown for a second and closed
            // with B. The assert checks that visiting Inventory did not empty the load list.
            foreach (string page in new[] { "Load-Game", "Inventory" })
            {
                foreach (Keys[] k in run.openPhoneEntry(page)) yield return k;
                foreach (Keys[] k in run.hold(1)) yield return k;
                foreach (Keys[] k in run.press(Keys.B)) yield return k;
            }
            Assert.Equal("Training Room - Niles Dead", Assert.Single(run.menu.loadFiles).var2);
        }

        // In training room C: Sterling's message as story 101 delivers it, and the fragments of
        // two soldier data files, picked up in the order 2, 1, 3.
        [Fact]
        public void phoneStoresTheReplySentAndAssemblesFragmentsByTheirOrder()
        {
            GameRun.play(phone);
        }

        static IEnumerable<Keys[]> phone(GameRun run)
        {
            foreach (Keys[] k in run.toMainMenu()) yield return k;
            run.loadStory(102);
            foreach (Keys[] k in run.hold(.5)) yield return k;
            StoryData.CoreSaveData core = run.story.coreData;
            DisplayDataMasterCollection data = run.currentDM.backgroundDM.masterCollection;
            // The fragments are added directly rather than found by searching. They go in order 2,
            // 1, 3 for each of examine ids 100 and 101.
            SearchResultData search = new SearchResultData();
            foreach (int examId in new[] { 100, 101 })
                foreach (int fragment in new[] { 2, 1, 3 }) search.addResults(examId, core, data, fragment);
            // checkForEvent(101) raises the message event that story 101 would deliver, and the
            // script waits for its popup.
            data.checkForEvent(101, core);
            foreach (Keys[] k in run.until(() => run.state == CurrentDisplayManagers.gameMainStateEnum.PopupMessage)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            foreach (Keys[] k in run.until(() => run.phoneText.Contains("Reply"))) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            // S is held for half a second to move the reply choice down before it is sent. The
            // message with id 0 must then hold the Reply status and that reply text.
            foreach (Keys[] k in run.hold(.5, Keys.S)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            MessageData message = core.getMessageById(0);
            Assert.Equal(MessageData.messageStatus.Reply, message.status);
            Assert.Equal("Who was suppose to pick us up?", message.getReplyText());
            foreach (Keys[] k in run.press(Keys.B)) yield return k;

            // The first two entries of dataList are kept so that they can be checked after
            // assembly. The second entry is expected to be removed.
            StoryData.CoreSaveData.userDataCollected first = core.dataList[0], second = core.dataList[1];
            foreach (Keys[] k in run.openPhoneEntry("Data-Fragments")) yield return k;
            foreach (Keys[] k in run.until(() => run.phoneText.Contains("Assemble"))) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            while (first.fragmentList.Any(f => f.currentOrder != f.correctOrder)) yield return new[] { Keys.D };
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            foreach (Keys[] k in run.until(() => run.phoneText.Contains("Data Assembly Successful"))) yield return k;
            Assert.True(first.isUnlocked);
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;

            foreach (Keys[] k in run.openPhoneEntry("Data-Fragments")) yield return k;
            foreach (Keys[] k in run.until(() => run.phoneText.Contains("Assemble"))) yield return k;
            // For the second file the fragments stay in the order they were picked up. Confirming
            // that order fails the assembly and removes the file from dataList.
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            foreach (Keys[] k in run.press(Keys.Enter)) yield return k;
            foreach (Keys[] k in run.until(() => run.phoneText.Contains("Data Assembly Failed"))) yield return k;
            Assert.DoesNotContain(second, core.dataList);
        }

        // The phone's Quit-Game in storage room A: the first answer goes on playing, the second
        // ends the game, and with it the run before its script ends.
        [Fact]
        public void quitDialogKeepsPlayingOrEndsTheGame()
        {
            GameRun.play(quit);
        }

        static IEnumerable<Keys[]> quit(GameRun run)
        {
            foreach (Keys[] k in run.toMainMenu()) yield return k;
            run.loadStory(3);
            foreach (Keys[] k in run.hold(.5)) yield return k;
            foreach (int answer in new[] { 0, 1 })
            {
                // After answer 0 the phone may already be closed, so Tab is pressed only when the
                // menu is not active.
                if (!run.menu.isActive) foreach (Keys[] k in run.press(Keys.Tab)) yield return k;
                foreach (Keys[] k in run.openPhoneEntry("Quit-Game")) yield return k;
                foreach (Keys[] k in run.until(() => Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)) yield return k;
                Microsoft.Xna.Framework.GamerServices.Guide.answerMessageBox(answer);
                foreach (Keys[] k in run.hold(.5)) yield return k;
            }
            // Answer 1 should end the game, which ends the run before this line is reached.
            // Reaching it means the game kept running.
            throw new Xunit.Sdk.XunitException("the game goes on after Quit Current Game");
        }

        // Two tracked effects asked for at once, as two spinning power rings ask each frame, both
        // play; one still playing is not started again.
        [Fact]
        public void trackedEffectsPlayTogetherButNotTwice()
        {
            GameRun.play(trackedEffects);
        }

        static IEnumerable<Keys[]> trackedEffects(GameRun run)
        {
            foreach (Keys[] k in run.toMainMenu()) yield return k;
            // spinLeft is asked for twice in one frame. After that frame, the looping cues list
            // must hold spinCenter and spinLeft once each.
            foreach (string name in new[] { "spinLeft", "spinCenter", "spinLeft" })
                run.currentDM.soundEM.addSFXFloat(name, 0, true);
            yield return new Keys[0];
            List<Microsoft.Xna.Framework.Audio.Cue> playing = (List<Microsoft.Xna.Framework.Audio.Cue>)run.get("playingLoopQue");
            Assert.Equal(new[] { "spinCenter", "spinLeft" }, playing.Select(c => c.Name).OrderBy(n => n));
        }

        // The trial main menu's Purchase Game opens the marketplace, which sells nothing here.
        [Fact]
        public void purchaseOpensTheMarketplaceAndTheGameStaysInTrial()
        {
            // play returns only after the game has exited, so these asserts read the final state
            // of the finished game.
            GameRun run = GameRun.play(purchase);
            Assert.True((bool)run.get("gamePurchasedCheck"));
            Assert.True(run.story.isTrialMode);
            Assert.Equal(1102, run.story.currentStoryId());
        }

        static IEnumerable<Keys[]> purchase(GameRun run)
        {
            foreach (Keys[] k in run.toMainMenu()) yield return k;
            // Option 3 of the trial main menu is Purchase Game. The hold gives the marketplace
            // time to open and close.
            foreach (Keys[] k in run.choose(3)) yield return k;
            foreach (Keys[] k in run.hold(1)) yield return k;
        }

        // A save list that is no save list: the box tells of it, and OK writes the default list.
        [Fact]
        public void unreadableSaveListIsReportedAndReplaced()
        {
            GameRun.play(badSaveList);
        }

        static IEnumerable<Keys[]> badSaveList(GameRun run)
        {
            // The invalid save list is written before the controller is claimed. toMainMenu cannot
            // be used here because it waits only until this file exists.
            Directory.CreateDirectory(Path.GetDirectoryName(run.saveFile("saveList.sav")));
            File.WriteAllText(run.saveFile("saveList.sav"), "not a save list");
            // A is pressed for 0.3 seconds of every second, as in toMainMenu, until the Guide
            // shows its error box.
            while (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
                yield return run.clock.Elapsed.TotalSeconds % 1 < .3 ? new[] { Keys.Enter } : new Keys[0];
            Assert.Equal(3, run.get("currentError"));
            // Answer 0 is OK. Half a second later the replacement save list must exist and contain
            // no saves.
            Microsoft.Xna.Framework.GamerServices.Guide.answerMessageBox(0);
            foreach (Keys[] k in run.hold(.5)) yield return k;
            Assert.Empty(readSave<BaseSaveDataElement>(run, "saveList.sav").saveDataList);
        }
    }
}

/*
 * Tests enemies, rooms and the power-fix puzzle against the game's own story data.
 * EnemyAndStoryTests steps an enemy's states and overlays by hand, then loads real rooms through
 * StorySetup and checks their soldiers, clips and examine data. EnemyHitTests applies pending
 * damage to check shields, hit overlays and per-pixel hit tests. PowerFixTests drives the ring
 * puzzle frame by frame with a fed pad. Each room test builds its own story through StorySetup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using GenericActionGameDisplay;
using GenericActionGameDisplay.Data;
using Microsoft.Xna.Framework;
using Xunit;

namespace GenericActionGameDisplay.Tests
{
    public class EnemyAndStoryTests
    {
        /// <summary>
        /// Every update gets the same 70 ms frame, and with these states each call moves on by one
        /// frame.
        /// </summary>
        static readonly GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(70));

        [Fact]
        public void enemyStepsThroughItsFramesIntoItsNextState()
        {
            EnemyDisplayManagerBase enemy = new EnemyDisplayManagerBase();
            // Traced from the assertions: state 1 shows frames 0 to 2 and names state 2 as next.
            // State 2 starts at frame 5 and counts down toward 3.
            enemy.stateData.Add(enemy.addEnemyStateData(100, 1, 2, -1, -1, -1, -1, false, 0, 2, false));
            enemy.stateData.Add(enemy.addEnemyStateData(101, 2, 2, -1, -1, -1, -1, false, 5, 3, false));
            enemy.selectCurrentStateData(1);
            Assert.False(enemy.updateState(enemy.currentStateData, true, frame));
            Assert.False(enemy.updateState(enemy.currentStateData, true, frame));
            Assert.Equal(2, enemy.currentStateData.currentFrame);
            // updateState returns true on the call after the last frame was reached. Choosing the
            // next state is left to the caller.
            Assert.True(enemy.updateState(enemy.currentStateData, true, frame));
            enemy.selectCurrentStateData(enemy.currentStateData.nextStateId);
            Assert.Equal(2, enemy.currentStateData.stateId);
            Assert.Equal(5, enemy.currentStateData.currentFrame);
            enemy.updateState(enemy.currentStateData, true, frame);
            Assert.Equal(4, enemy.currentStateData.currentFrame);
        }

        [Fact]
        public void overlayIsDroppedOnceItHasPlayed()
        {
            EnemyDisplayManagerBase enemy = new EnemyDisplayManagerBase();
            enemy.stateData.Add(enemy.addEnemyStateData(130, 30, -1, -1, -1, -1, -1, false, 0, 1, false));
            // The overlay is read back by its state and this last argument, as in
            // getCurrentFrameIndependent(30, 7). State 99 has no data, so it adds no overlay.
            enemy.selectCurrentStateDataIndependent(30, Vector2.Zero, 0, 7);
            enemy.selectCurrentStateDataIndependent(99, Vector2.Zero, 0, 7);
            Assert.Single(enemy.independentStateData);
            EnemyDisplayManagerBase.EnemeyStateDataOverride o = enemy.independentStateData[0];
            enemy.changeStateDetailsIndepent(o, frame);
            Assert.Equal(1, enemy.getCurrentFrameIndependent(30, 7));
            // Stepping past the overlay's last frame puts it in deleteIndependentStateData for
            // removal.
            enemy.changeStateDetailsIndepent(o, frame);
            Assert.Contains(o, enemy.deleteIndependentStateData);
        }

        // Corridor 2 (lower-level soldiers) and corridor 4 (corridor soldiers): the soldiers are
        // drawn where the room places them, the sheets of their clips are among the textures the
        // story loads, and every examine id of the background has examine data.
        [Fact]
        public void loadingAnActionStoryFillsTheRoomWithEnemies()
        {
            CurrentDisplayManagers currentDM;
            DisplayDataMasterCollection masterCollection;
            StoryData.GameStoryCollection gameStory = StorySetup.newStory(out currentDM, out masterCollection);
            string loop;
            foreach (int story in new[] { 2, 4 })
            {
                // loadStory returns the library id whose textures the room needs. Every soldier
                // state's clip must use one of those sheets.
                List<string> textures = new TextureLibrary().getTextures(gameStory.loadStory(story, currentDM, new VariablesPerm(), out loop));
                Assert.Equal(story, gameStory.currentStoryId());
                Assert.Equal(CurrentDisplayManagers.gameMainStateEnum.Action, currentDM.gameMainState);
                Assert.NotEmpty(currentDM.enemyAISampleA.enemyWaveList);
                // updateEnemy runs once with a throwaway sprite manager, so each soldier's drawn
                // position is set before it is compared with where the room placed it.
                currentDM.updateEnemy(new SpriteDisplayDataManager());
                List<EnemyDisplayManagerBase> soldiers = story == 2 ? currentDM.enemyDM.enemyDMLowerLevel.Select(e => e.EDMBase).ToList()
                    : currentDM.enemyDM.enemyDMBlueCorridorA.Select(e => e.EDMBase).ToList();
                List<Vector2> placed = story == 2 ? currentDM.enemyDM.enemyDMLowerLevel.Select(e => e.basePosition).ToList()
                    : currentDM.enemyDM.enemyDMBlueCorridorA.Select(e => e.basePosition).ToList();
                Assert.NotEmpty(soldiers);
                Assert.Equal(placed, soldiers.Select(e => e.basePosition));
                foreach (EnemyStateData state in soldiers.SelectMany(e => e.stateData))
                {
                    DisplayDataClips clip;
                    Assert.True(masterCollection.displayLibrary.getClip(state.clipId, out clip));
                    Assert.Contains(clip.myTextureMapName, textures);
                }
                // Only background states with an examine id other than -1 are checked.
                // getExamineDataByID must return data carrying that same id.
                foreach (BGStateData state in currentDM.backgroundDM.stateData.Where(s => s.examineDataID != -1))
                    Assert.Equal(state.examineDataID, masterCollection.getExamineDataByID(state.examineDataID).ExamId);
            }
        }

        // Lower level B (story 104): each soldier carries a fragment of a soldier data file, the
        // exam ids 100 to 102 that the room hands out.
        [Fact]
        public void soldiersOfARoomCarryItsDataFiles()
        {
            CurrentDisplayManagers currentDM;
            DisplayDataMasterCollection masterCollection;
            StorySetup.loadRoom(104, out currentDM, out masterCollection);
            Assert.Equal(2, currentDM.enemyDM.enemyDMLowerLevel.Count);
            Assert.All(currentDM.enemyDM.enemyDMLowerLevel, soldier => Assert.InRange(soldier.examId, 100, 102));
        }
    }
}

namespace GenericActionGameDisplay.Tests
{
    public class EnemyHitTests
    {
        /// <summary>
        /// Builds one lower-level soldier at (300, 300) with a seeded Random, so every run is the
        /// same. It puts the soldier in state 1 and runs one 16 ms frame with 100 damage pending at
        /// the target point.
        /// </summary>
        static EnemyDisplayManagerLowerLevel shootSoldier(Microsoft.Xna.Framework.Vector2 where)
        {
            EnemyDisplayManagerLowerLevel soldier = new EnemyDisplayManagerLowerLevel();
            soldier.addInstance(1, new Microsoft.Xna.Framework.Vector2(300, 300), .1f, 100, 200, -1, .2f, .16f, 1,
                new DisplayDataMasterCollection(), 0, new CurrentDisplayManagers(), new System.Random(1), 7, false,
                StoryData.CoreSaveData.gameDifficultySetting.Normal);
            soldier.EDMBase.selectCurrentStateData(1);
            soldier.targetPosition = where;
            soldier.pendingDamage = 100;
            soldier.changeStateSoldier(new SpriteDisplayDataManager(), new HeroStatusData(),
                new Microsoft.Xna.Framework.GameTime(System.TimeSpan.Zero, System.TimeSpan.FromMilliseconds(16)), new SoundEffectsManager());
            return soldier;
        }

        // Training room B (story 101): the first robot's shield is up, and a shot on it plays the
        // robot's shield hit.
        [Fact]
        public void shotOnARobotsShieldPlaysTheShieldHit()
        {
            CurrentDisplayManagers currentDM;
            DisplayDataMasterCollection masterCollection;
            StorySetup.loadRoom(101, out currentDM, out masterCollection);
            EnemyDisplayTrainingRobot robot = currentDM.enemyDM.enemyDMTrainingRobot[0];
            Microsoft.Xna.Framework.GameTime time = new Microsoft.Xna.Framework.GameTime(System.TimeSpan.Zero, System.TimeSpan.FromMilliseconds(16));
            // This first frame, with no damage pending, brings the robot's shield up before it is
            // shot.
            robot.changeStateRobotRoomB(new SpriteDisplayDataManager(), new HeroStatusData(), time, new SoundEffectsManager());
            Assert.True(robot.shield > 0);
            robot.pendingDamage = 20;
            robot.changeStateRobotRoomB(new SpriteDisplayDataManager(), new HeroStatusData(), time, new SoundEffectsManager());
            DisplayDataClips clip;
            // Assert.Single both checks that exactly one overlay of state 34 was added and returns
            // it.
            EnemyStateData shieldHit = Assert.Single(robot.EDMBase.independentStateData, o => o.stateData.stateId == 34).stateData;
            Assert.True(masterCollection.displayLibrary.getClip(shieldHit.clipId, out clip));
            Assert.Equal("RobotShield", clip.baseImageName);
        }

        [Fact]
        public void headShotOnAShieldTakesATenthWhileAChestShotTakesItAll()
        {
            // With 100 damage pending, a hit at (20, 5) takes 10 and leaves 90, while one at (20,
            // 20) takes all 100. The cast lets decimal literals be compared with the shield's
            // value.
            Assert.Equal(90m, (decimal)shootSoldier(new Microsoft.Xna.Framework.Vector2(20, 5)).shield);
            Assert.Equal(0m, (decimal)shootSoldier(new Microsoft.Xna.Framework.Vector2(20, 20)).shield);
        }

        // A lower-level soldier of story 2, in a state whose clip has an origin, as
        // EnemyDataManger.testFiredAt looks it up, with its frame at the bottom-right corner of its
        // sheet: the last pixels of the frame, where it is drawn, hit or miss by their alpha, and
        // the point just right of it is no hit.
        [Fact]
        public void shotAtTheLastPixelOfTheDrawnFrameReadsThatPixel()
        {
            CurrentDisplayManagers currentDM;
            DisplayDataMasterCollection masterCollection;
            StorySetup.loadRoom(2, out currentDM, out masterCollection);
            EnemyDisplayManagerLowerLevel soldier = currentDM.enemyDM.enemyDMLowerLevel[0];
            DisplayDataClips clip = null;
            // A clip with origin.X above 1 makes the hit point depend on subtracting the origin,
            // since the origin shifts where the frame is drawn.
            soldier.EDMBase.selectCurrentStateData(soldier.EDMBase.stateData.First(state =>
                masterCollection.displayLibrary.getClip(state.clipId, out clip) && clip.origin.X > 1).stateId);
            soldier.EDMBase.setDisplay(new SpriteDisplayDataManager(), soldier.EDMBase.currentStateData);
            SpriteRectableDisplayManager spriteRDM = new SpriteRectableDisplayManager();
            // The frame sits at (60, 40) and is 30 by 50, so its bottom-right pixel is (89, 89) of
            // the sheet. That is the only pixel marked with alpha in the 90 by 90 map.
            Dictionary<int, Rectangle> frames = new Dictionary<int, Rectangle> { { soldier.EDMBase.currentStateData.currentFrame, new Rectangle(60, 40, 30, 50) } };
            spriteRDM.addSpriteData(clip.myTextureMapName, new Dictionary<string, Dictionary<int, Rectangle>> { { clip.baseImageName, frames } });
            TextureData sheet = new TextureData { textureName = clip.myTextureMapName, containsAlpha = new bool[90, 90] };
            sheet.containsAlpha[89, 89] = true;
            List<TextureData> textures = new List<TextureData> { sheet };
            // On screen the frame's top-left is basePosition minus the origin, so adding (29, 49)
            // lands on sheet pixel (89, 89).
            Vector2 lastPixel = soldier.EDMBase.basePosition - clip.origin + new Vector2(29, 49);
            int examId;
            Assert.True(currentDM.enemyDM.testFiredAt(true, lastPixel, textures, 20, soldier.positionType, out examId, false, spriteRDM));
            // One pixel left is sheet pixel (88, 89), which has no alpha, so it misses. One pixel
            // right falls past the frame's edge.
            Assert.False(currentDM.enemyDM.testFiredAt(true, lastPixel - Vector2.UnitX, textures, 20, soldier.positionType, out examId, false, spriteRDM));
            Assert.False(currentDM.enemyDM.testFiredAt(true, lastPixel + Vector2.UnitX, textures, 20, soldier.positionType, out examId, false, spriteRDM));
        }
    }
}

namespace GenericActionGameDisplay.Tests
{
    public class PowerFixTests
    {
        // Fix / Open on the blasted door of corridor 2 (examine id 13), as the examine window hands
        // the choice on once the reticle is on the door, then the rings played as Game1 plays them
        // each frame: the right trigger spins the selected ring, the left stick selects the next.
        [Fact]
        public void allThreeRingsOnAddAChargeAndLeadToTheStoryOfRingOne()
        {
            CurrentDisplayManagers currentDM;
            DisplayDataMasterCollection masterCollection;
            StoryData.GameStoryCollection gameStory = StorySetup.loadRoom(2, out currentDM, out masterCollection);
            currentDM.gameTime = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));
            // currentExamineData is private, so the door's examine data is set by reflection.
            // proccessUIInput then opens the power UI from it.
            typeof(CurrentDisplayManagers).GetField("currentExamineData", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(currentDM, masterCollection.getExamineDataByID(13));
            currentDM.proccessUIInput(gameStory, new VariablesPerm());
            Assert.Equal(CurrentDisplayManagers.gameMainStateEnum.PowerUI, currentDM.gameMainState);
            currentDM.displayExploreSearchWindow.videoStopped();

            BatteryData battery = currentDM.heroDM.currentBattery;
            GamePadControl pad = new GamePadControl();
            SpriteDisplayDataManager spriteDM = new SpriteDisplayDataManager();
            // play feeds one frame of pad input and runs UIPowerFix only while the power UI is
            // open, so frames after the puzzle ends change nothing.
            Action<Vector2, float> play = (stick, trigger) =>
            {
                pad.getCurrentGamePad(new GamePadButtons(0), new GamePadThumbSticks(stick, Vector2.Zero), new GamePadDPad(),
                    PlayerIndex.One, new GamePadTriggers(0, trigger), 16);
                if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.PowerUI)
                    currentDM.UIPowerFix(spriteDM, pad, gameStory, currentDM.soundEM);
            };
            play(Vector2.Zero, 0);
            Assert.Equal(1000, battery.getCurrentEU());
            // The first frame with the trigger held takes 500 of the full 1000 EU.
            play(Vector2.Zero, 1);
            Assert.Equal(500, battery.getCurrentEU());
            // The rings get 140, 90 and 70 trigger frames; at 16 ms a frame, 140 frames is 2.24
            // seconds. Each ring is followed by ten frames of the stick pushed right.
            foreach (int frames in new[] { 140, 90, 70 })
            {
                for (int i = 0; i < frames; i++) play(Vector2.Zero, 1);
                for (int i = 0; i < 10; i++) play(Vector2.UnitX, 0);
            }
            Assert.Equal(CurrentDisplayManagers.gameMainStateEnum.Video, currentDM.gameMainState);
            // Ring 1 decides which story loads next, and a charge is left pending on the battery.
            Assert.Equal(masterCollection.powerDataList.Single(ring => ring.order == 1).nextStoryId, gameStory.pendingLoadLevel);
            Assert.True(battery.pendingChargeEU > 0);
        }
    }
}

/*
 * Builds the data for two office rooms and three enemy setups, plus a small exam-id dispenser.
 * Each room method registers clips with addClips and positions each one right after adding it. It
 * then appends matching BGStateData entries to the class-level stateData list and replaces the
 * contents of the caller's cover list. Some entries are skipped when VariablesPerm already records
 * a related inventory item or variable. The enemy methods register animation clips and build a
 * two-entry strategy list in a local variable. addDataValuesForReturn must run before
 * getNextExamId, because getNextExamId reads and advances the counters it sets.
 */
using System.Collections.Generic;
using GenericActionGameDisplay;
using Microsoft.Xna.Framework;
using GenericActionGameDisplay.Data;

namespace StoryData
{
    partial class DataLoader
    {
        /// <summary>
        /// Sets up the cubicle room: backdrop 500, foreground 501, eight props 502 to 509, and two
        /// clips, 510 and 511, that get state entries only under a condition. Each id passed to
        /// addClips is reused as the clipId of a BGStateData entry, so both must change together.
        /// coverDataList is cleared and refilled, so whatever the caller passed in is replaced.
        /// </summary>
        private void PPO_Cubicals(List<CurrentDisplayManagers.coverData> coverDataList, VariablesPerm myVariablesPerm) {
            //add Clips
            addClips("Background", "OPP_CubicalsBG", "OPP_Compressed", 500, false, false, false, 0, 0, .1f);
            // The props below all pass .11f as the last argument, between the backdrop's .1f and
            // this clip's .7f; the two conditional clips use .121f.
            addClips("Background", "OPP_CubicalFG", "OPP_Compressed", 501, false, false, false, 0, 0, .7f);
            addClips("Background", "OPP_CubicalExit", "OPP", 502, false, false, false, 0, 0, .11f);
                // Each changeClipOffset call follows the addClips for the same id and places that
                // clip, here at (164, 437).
                changeClipOffset(502, new Vector2(164, 437));
            addClips("Background", "OPP_CubicalFileCabinetA", "OPP", 503, false, false, false, 0, 0, .11f);
                changeClipOffset(503, new Vector2(766, 507));
            addClips("Background", "OPP_CubicalFileCabinetB", "OPP", 504, false, false, false, 0, 0, .11f);
                changeClipOffset(504, new Vector2(909, 369));
            addClips("Background", "OPP_CubicalPaperA", "OPP", 505, false, false, false, 0, 0, .11f);
                changeClipOffset(505,new Vector2(771,342));
            addClips("Background", "OPP_CubicalPaperB", "OPP", 506, false, false, false, 0, 0, .11f);
                changeClipOffset(506, new Vector2(1056, 409));
            addClips("Background", "OPP_CubicalPaperC", "OPP", 507, false, false, false, 0, 0, .11f);
                changeClipOffset(507, new Vector2(431, 255));
            addClips("Background", "OPP_CubicalPaperD", "OPP", 508, false, false, false, 0, 0, .11f);
                changeClipOffset(508, new Vector2(717, 197));
            addClips("Background", "OPP_CubicalPostedNotesA", "OPP", 509, false, false, false, 0, 0, .11f);
                changeClipOffset(509, new Vector2(451, 376));
            addClips("Background", "KeyA_ChangingRoom", "OPP", 510, false, false, false, 0, 0, .121f);
                // Unlike the props, these two clips are placed with changeClipPositionPlusScale,
                // which also takes a scale: .7f here and 1f for clip 511 below.
                changeClipPositionPlusScale(510,new Vector2(344,370), .7f);
            addClips("Background", "DataFragA_SuitUp", "OPP", 511, false, false, false, 0, 0, .121f);
                changeClipPositionPlusScale(511,new Vector2(938,527), 1f);
            //stateData
            BGStateData state = new BGStateData();
            // The backdrop and foreground entries set only clipId, baseType and isActive, leaving
            // every other field at its default.
            state.clipId = 500;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 501;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 502;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            // Props 502 to 509 are marked not displayable and each gets its own examineDataID,
            // numbered 1 to 8 in clip order, so clip 502 maps to 1 and clip 509 maps to 8.
            state.isDisplayAble = false;
            state.examineDataID = 1;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 503;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            state.isDisplayAble = false;
            state.examineDataID = 2;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 504;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            state.isDisplayAble = false;
            state.examineDataID = 3;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 505;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            state.isDisplayAble = false;
            state.examineDataID = 4;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 506;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            state.isDisplayAble = false;
            state.examineDataID = 5;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 507;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            state.isDisplayAble = false;
            state.examineDataID = 6;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 508;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            state.isDisplayAble = false;
            state.examineDataID = 7;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 509;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            state.isDisplayAble = false;
            state.examineDataID = 8;
            stateData.Add(state);
            // The entry for clip 510 is added only while OPP_KeyB is absent from inventory; the
            // clip itself is still registered above and just gets no state entry. Its
            // examineDataID of 10 skips 9, which no prop in this room uses.
            if (!myVariablesPerm.checkForInventory("OPP_KeyB"))
            {
                state = new BGStateData();
                state.clipId = 510;
                state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
                state.isActive = true;
                // This is the only entry in the room that sets isDisplayAble to true explicitly.
                state.isDisplayAble = true;
                state.examineDataID = 10;
                stateData.Add(state);
            }
            // The check and variablePassedOnExam below name the same variable, DF_111B, so once
            // that variable is set, later loads of this room add no state entry for clip 511.
            if (!myVariablesPerm.checkForVariable("DF_111B"))
            {
                state = new BGStateData();
                state.clipId = 511;
                state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
                state.isActive = true;
                state.examineDataID = 111;
                state.variablePassedOnExam = "DF_111B"; //use examine Id 111 and give the key item in the exam portion
                stateData.Add(state);
            }
            //CoverData
            coverDataList.Clear();
            // The cover list holds only one entry here, the room border spanning x 200 to 950;
            // bgClipId -1 ties it to no clip, and isRoomSettings sets it apart from ordinary
            // cover.
            CurrentDisplayManagers.coverData cover = new CurrentDisplayManagers.coverData();//room borders
            cover.xStart = 200;
            cover.xEnd = 950;
            cover.bgClipId = -1;
            cover.isAvailable = true;
            cover.isRoomSettings = true;
            coverDataList.Add(cover);

            
        }

        /// <summary>
        /// Sets up the exit room in the same order as PPO_Cubicals: clips, then state entries, then
        /// cover. Clip ids are not added in numeric order (503 before 502, 517 before 509), and
        /// each changeClipOffset call and state entry names its clip by id.
        /// </summary>
        private void PPO_Exit(List<CurrentDisplayManagers.coverData> coverDataList, VariablesPerm myVariablesPerm) {
            //add clips
            addClips("Background","OPP_ExitBG","OPP_Compressed", 500,false,false,false,0,0,.1f);
            addClips("Background","OPP_ExitFG","OPP_Compressed", 501,false,false,false,0,0,.57f);
                changeClipOffset(501, new Vector2(0,268));
            // The glare, railing and glass clips come from LowerLevels asset groups rather than
            // the OPP groups used elsewhere in this room.
            addClips("Background", "LLRodGlare", "LowerLevelsCompressed", 503, false, false, false, 0, 0, .31f);
                changeClipOffset(503, new Vector2(251, 276));
            addClips("Background","OPP_ExitFormReader","OPP", 502,false,false,false,0,0,.31f);
                changeClipOffset(502, new Vector2(803,339)); 
            addClips("Background", "LLRailing", "LowerLevels", 505, false, false, false, 0, 0, .35f);
                changeClipOffset(505, new Vector2(152,272));
            // The laser clip is the only clip here that passes true for the second flag and 0, 1
            // for the integer pair, and it is the only one given a pause count, 4.
            addClips("Background", "OPP_ExitLasars", "OPP_Compressed", 504, true, true, false, 0, 1, .551f);
                changeClipOffset(504, new Vector2(551,252));
                changePauseCount(504, 4);
            // Both glass clips pass true for their first flag, unlike the static props, and each
            // is later given damage settings and its own cover entry.
            addClips("Background", "LLGlassLeft", "LowerLevelsCompressed", 517, true, false, false, 0, 0, .56f);
                changeClipOffset(517, new Vector2(204,387));
            addClips("Background", "LLGlassRight", "LowerLevelsCompressed", 509, true, false, false, 0, 0, .56f);
                changeClipOffset(509, new Vector2(848,376));
            // Clip 506 uses the same DataFragA_SuitUp asset as clip 511 in the cubicle room but is
            // guarded by a different variable.
            addClips("Background", "DataFragA_SuitUp", "OPP", 506, false, false, false, 0, 0, .571f);
                changeClipOffset(506, new Vector2(914,520));
            //addstateData
            BGStateData state = new BGStateData();
            state.clipId = 500;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 501;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 502;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            // Only the form reader is marked not displayable and given an examineDataID (1); the
            // glare, laser and railing entries are plain active entries.
            state.isDisplayAble = false;
            state.examineDataID = 1;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 503;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 504;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 505;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            stateData.Add(state);
            // Same pattern as the cubicle room but keyed on DF_111C, so each room tracks its own
            // variable while both use examine id 111.
            if (!myVariablesPerm.checkForVariable("DF_111C"))
            {
                state = new BGStateData();
                state.clipId = 506;
                state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
                state.isActive = true;
                state.examineDataID = 111;
                state.variablePassedOnExam = "DF_111C"; //use examine Id 111 and give the key item in the exam portion
                stateData.Add(state);
            }
            state = new BGStateData();
            state.clipId = 517;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            // Both glass entries share damageThreshHold 1000, damageAnimationId 2 and
            // hasDamageAnimation, and their clip ids reappear as bgClipId in the cover entries
            // below.
            state.damageThreshHold = 1000;
            state.damageAnimationId = 2;
            state.hasDamageAnimation = true;
            stateData.Add(state);
            state = new BGStateData();
            state.clipId = 509;
            state.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            state.isActive = true;
            state.damageThreshHold = 1000;
            state.damageAnimationId = 2;
            state.hasDamageAnimation = true;
            stateData.Add(state);
            //CoverData
            coverDataList.Clear();
            // The cover spans run from 199 to 459 for the left glass (517) and from 861 to 1054
            // for the right glass (509). The right span ends past the xEnd of 950 in the
            // room-border entry, which is added last.
            CurrentDisplayManagers.coverData coverData = new CurrentDisplayManagers.coverData();
            coverData.xStart = 199;
            coverData.xEnd = 459;
            coverData.bgClipId = 517;
            coverData.isAvailable = true;
            coverDataList.Add(coverData);
            coverData = new CurrentDisplayManagers.coverData();
            coverData.xStart = 861;
            coverData.xEnd = 1054;
            coverData.bgClipId = 509;
            coverData.isAvailable = true;
            coverDataList.Add(coverData);
            // The room-border entry repeats the cubicle room's span of 200 to 950 with bgClipId
            // -1.
            coverData = new CurrentDisplayManagers.coverData();//room borders
            coverData.xStart = 200;
            coverData.xEnd = 950;
            coverData.bgClipId = -1;
            coverData.isAvailable = true;
            coverData.isRoomSettings = true;
            coverDataList.Add(coverData);
        }

        /// <summary>
        /// Registers the blue soldier's aim, shot, dizzy, hit and fall clips (ids 100 to 112),
        /// ground variants (120 to 124) and effects (130 to 135), then builds a strategy list. Most
        /// fall and effect clips get changeOrigin right after addClips, and the long falls use
        /// negative y origins as low as -305.
        /// </summary>
        private void blueSolidiersA()
        {
            addClips("SoliderToAim", "BlueAimLoop", "BlueSoldiers", 100, true, false, true, 0, 12, 0f);
            addClips("BlueABoveSingleShot", "BlueAboveSingleShot", "BlueSoldiers", 101, true, false, false, 0, 10, 0f);
            addClips("BlueABoveSingleShot", "BlueAboveDizzy", "BlueSoldiers", 102, true, false, true, 0, 8, 0f);
            addClips("BlueABoveSingleShot", "BlueAboveHit", "BlueSoldiers", 103, true, false, true, 0, 10, 0f);
            // The integer pairs of clips 104, 105 and 106 run on from each other (2–16, 17–40,
            // 41–66), splitting one fall into three clips. Clip 107 covers 41–68, overlapping
            // 106's range, and has its own origin.
            addClips("BlueABoveSingleShot", "BlueAboveFallB1", "BlueSoldiers", 104, true, false, false, 2, 16, 0f);
            changeOrigin(104, new Vector2(23, -9));
            addClips("BlueABoveSingleShot", "BlueAboveFallB2", "BlueSoldiers", 105, true, false, false, 17, 40, 0f);
            changeOrigin(105, new Vector2(45, -24));
            addClips("BlueABoveSingleShot", "BlueAboveFallB3", "BlueSoldiers", 106, true, false, false, 41, 66, 0f);
            changeOrigin(106, new Vector2(44, -289));
            addClips("BlueABoveSingleShot", "BlueAboveFallB3A_", "BlueSoldiers", 107, true, false, false, 41, 68, 0f);
            changeOrigin(107, new Vector2(35, -305));
            addClips("BlueABoveSingleShot", "BlueAboveStraightAFallA", "BlueSoldiers", 110, true, false, false, 0, 9, 0f);
            changeOrigin(110, new Vector2(18, -21));
            addClips("BlueABoveSingleShot", "BlueAboveStraightAFallB", "BlueSoldiers", 111, true, false, false, 10, 22, 0f);
            // Origins may be fractional, as in (-3.5, -47) here.
            changeOrigin(111, new Vector2(-3.5f, -47f));
            addClips("BlueABoveSingleShot", "BlueAboveStraightAFallC", "BlueSoldiers", 112, true, false, false, 23, 45, 0f);
            changeOrigin(112, new Vector2(7.5f, -299));

            // The ground set takes ids 120 to 124, alongside the above set at 100 to 112.
            addClips("SoliderToAim", "GroundAiming", "BlueSoldiers", 120, true, false, true, 0, 13, 0f);
            addClips("BlueABoveSingleShot", "GroundSingleShot", "BlueSoldiers", 121, true, false, false, 0, 10, 0f);
            addClips("BlueABoveSingleShot", "GroundDizzy", "BlueSoldiers", 122, true, false, true, 0, 25, 0f);
            changeOrigin(122, new Vector2(21.5f, 19f));
            addClips("BlueABoveSingleShot", "GroundFallA", "BlueSoldiers", 123, true, false, false, 0, 30, 0f);
            changeOrigin(123, new Vector2(29.5f, 19f));
            addClips("BlueABoveSingleShot", "GroundFallB", "BlueSoldiers", 124, true, false, true, 0, 36, 0f);
            changeOrigin(124, new Vector2(32.5f, 40f));

            // BlueGunBlast is registered twice, as 130 under Blast and as 135 under BlastLower.
            // Both use the range 14–23 but have different origins, (14, 0) and (18, 18).
            addClips("Blast", "BlueGunBlast", "BlueSoldiers", 130, true, false, false, 14, 23, .1f);
            changeOrigin(130, new Vector2(14f, 0f));
            addClips("BlastLower", "BlueGunBlast", "BlueSoldiers", 135, true, false, false, 14, 23, .1f);
            changeOrigin(135, new Vector2(18f, 18f));

            // The three spark clips cover short ranges (12–14, 16–17, 21–22), each with its own
            // origin.
            addClips("Spark", "BlueSparkA", "BlueSoldiers", 131, true, false, false, 12, 14, .1f);
            changeOrigin(131, new Vector2(35,37));
            addClips("Spark", "BlueSparkB", "BlueSoldiers", 132, true, false, false, 16, 17, .1f);
            changeOrigin(132, new Vector2(37,36));
            addClips("Spark", "BlueSparkC", "BlueSoldiers", 133, true, false, false, 21, 22, .1f);
            changeOrigin(133, new Vector2(37,38));
            addClips("BloodSplatter", "BloodSplatter", "BlueSoldiers", 134, true, false, false, 0, 7, .1f);
            changeOrigin(134, new Vector2(33, 24));
            //StrategyData
            List<EnemyStrategyData> strategyData = new List<EnemyStrategyData>();
            // The StartUp strategy does not loop, exits to Wait, and cannot start unless it is
            // called.
            EnemyStrategyData strategy = new EnemyStrategyData();
            strategy.strategyType = EnemyStrategyData.strategyTypeEnum.StartUp;
            strategy.isLoop = false;
            strategy.exitStrategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isPossibleToStartWithoutBeingCalled = false;
            strategyData.Add(strategy);
            strategy = new EnemyStrategyData();
            // Wait names itself as its exit strategy, can start without being called, and, being
            // breakable, carries a breakableList of branches.
            strategy.strategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isLoop = true;
            strategy.exitStrategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isPossibleToStartWithoutBeingCalled = true;
            strategy.isBreakAble = true;
            EnemyStrategyData.branchTypes rand = new EnemyStrategyData.branchTypes();
            // Branches are added in the order Engage with odds 80, then Reposition with odds 100.
            rand.odds = 80;
            rand.type = EnemyStrategyData.strategyTypeEnum.Engage;
            strategy.breakableList.Add(rand);
            rand = new EnemyStrategyData.branchTypes();
            rand.odds = 100;
            rand.type = EnemyStrategyData.strategyTypeEnum.Reposition;
            strategy.breakableList.Add(rand);
            // These five values (20, 40, 50, 0, 0) are the same in all three strategy lists built
            // in this file.
            strategy.isWounded = 20;
            strategy.isCritical = 40;
            strategy.isHeroRepeating = 50;
            strategy.isHeroProne = 0;
            strategy.isHeroCover = 0;
            strategyData.Add(strategy);
        }

        /// <summary>
        /// Registers one training robot's startup, flare, spark and destruction clips, then builds
        /// a strategy list with the same values as blueSolidiersA. Clips 100 and 101 use the same
        /// asset: 100 passes false for the first flag with the range 0–0, and 101 passes true with
        /// 0–10.
        /// </summary>
        private void robotTrainingRoomA()
        {
            addClips("RobotStartup", "TraingRoomRobotA", "TrainingRoomA", 100, false, false, false, 0, 0, 0f);
            addClips("RobotStartup", "TraingRoomRobotA", "TrainingRoomA", 101, true, false, false, 0, 10, 0f);
            addClips("RobotStartup", "TraingRoomRobotAReady", "TrainingRoomA", 105, true, false, false, 0, 10, 0f);
            addClips("RobotStartup", "TrainingRoomFlareRobot", "TrainingRoomACompress", 106, false, false, false, 0, 0, 0f);
            addClips("RobotDead", "RobotBlastA", "TrainingRoomACompress", 140, true, false, false, 0, 2, .1f);
            // RobotDestroyed covers the range 10–23, while each RobotBlast clip covers only 0–2.
            addClips("RobotDead", "RobotDestroyed", "TrainingRoomACompress", 132, true, false, false, 10, 23, .1f);
            addClips("Spark", "SparksTrainingA", "TrainingRoomACompress", 131, true, false, false, 0, 15, .1f);
            changeOrigin(131, new Vector2(43, 38));
            addClips("RobotDead", "RobotBlastA", "TrainingRoomACompress", 140, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastAB", "TrainingRoomACompress", 141, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastAC", "TrainingRoomACompress", 142, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastBA", "TrainingRoomACompress", 143, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastBB", "TrainingRoomACompress", 144, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastC", "TrainingRoomACompress", 145, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastCA", "TrainingRoomACompress", 146, true, false, false, 0, 2, .1f);

            //StrategyData
            List<EnemyStrategyData> strategyData = new List<EnemyStrategyData>();
            EnemyStrategyData strategy = new EnemyStrategyData();
            strategy.strategyType = EnemyStrategyData.strategyTypeEnum.StartUp;
            strategy.isLoop = false;
            strategy.exitStrategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isPossibleToStartWithoutBeingCalled = false;
            strategyData.Add(strategy);
            // The Wait strategy and its branch odds match blueSolidiersA exactly.
            strategy = new EnemyStrategyData();
            strategy.strategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isLoop = true;
            strategy.exitStrategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isPossibleToStartWithoutBeingCalled = true;
            strategy.isBreakAble = true;
            EnemyStrategyData.branchTypes rand = new EnemyStrategyData.branchTypes();
            rand.odds = 80;
            rand.type = EnemyStrategyData.strategyTypeEnum.Engage;
            strategy.breakableList.Add(rand);
            rand = new EnemyStrategyData.branchTypes();
            rand.odds = 100;
            rand.type = EnemyStrategyData.strategyTypeEnum.Reposition;
            strategy.breakableList.Add(rand);
            strategy.isWounded = 20;
            strategy.isCritical = 40;
            strategy.isHeroRepeating = 50;
            strategy.isHeroProne = 0;
            strategy.isHeroCover = 0;
            strategyData.Add(strategy);
        }

        /// <summary>
        /// Registers three robots, A, B and C, each with a still clip, a startup clip over 0–14 and
        /// a Ready clip over 0–10, plus shared shield, lightning, spark and blast clips. The ids
        /// for each robot are not consecutive: A uses 100, 101 and 105, B uses 102, 103 and 107,
        /// and C uses 104, 108 and 109, with 106 taken by the flare.
        /// </summary>
        private void robotTrainingRoomB()
        {
            addClips("RobotStartup", "TraingRoomRobotA", "TrainingRoomA", 100, false, false, false, 0, 0, 0f);
            // Robot A's startup runs over 0–14 here, longer than the 0–10 used in
            // robotTrainingRoomA.
            addClips("RobotStartup", "TraingRoomRobotA", "TrainingRoomA", 101, true, false, false, 0, 14, 0f);
            addClips("RobotStartup", "TraingRoomRobotAReady", "TrainingRoomA", 105, true, false, false, 0, 10, 0f);

            addClips("RobotStartup", "TraingRoomRobotB", "TrainingRoomA", 102, false, false, false, 0, 0, 0f);
            addClips("RobotStartup", "TraingRoomRobotB", "TrainingRoomA", 103, true, false, false, 0, 14, 0f);
            addClips("RobotStartup", "TraingRoomRobotBReady", "TrainingRoomA", 107, true, false, false, 0, 10, 0f);

            addClips("RobotStartup", "TraingRoomRobotC", "TrainingRoomA", 104, false, false, false, 0, 0, 0f);
            addClips("RobotStartup", "TraingRoomRobotC", "TrainingRoomA", 108, true, false, false, 0, 14, 0f);
            addClips("RobotStartup", "TraingRoomRobotCReady", "TrainingRoomA", 109, true, false, false, 0, 10, 0f);

            addClips("RobotStartup", "TrainingRoomFlareRobot", "TrainingRoomACompress", 106, false, false, false, 0, 0, 0f);
            addClips("RobotDead", "RobotDestroyed", "TrainingRoomACompress", 132, true, false, false, 10, 23, .1f);
            addClips("RobotDead", "RobotShield", "TrainingRoomACompress", 133, true, false, false, 0, 4, .1f);
            // CordLightning is filed under Spark with .122f as its last argument, rather than the
            // .1f used by the other effects.
            addClips("Spark", "CordLightning", "TrainingRoomACompress", 134, true, false, false, 0, 4, .122f);
            addClips("RobotDead", "RobotBlastA", "TrainingRoomACompress", 140, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastAB", "TrainingRoomACompress", 141, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastAC", "TrainingRoomACompress", 142, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastBA", "TrainingRoomACompress", 143, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastBB", "TrainingRoomACompress", 144, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastC", "TrainingRoomACompress", 145, true, false, false, 0, 2, .1f);
            addClips("RobotDead", "RobotBlastCA", "TrainingRoomACompress", 146, true, false, false, 0, 2, .1f);
            addClips("Spark", "SparksTrainingA", "TrainingRoomACompress", 131, true, false, false, 0, 15, .1f);
            changeOrigin(131, new Vector2(43, 38));

            //StrategyData
            List<EnemyStrategyData> strategyData = new List<EnemyStrategyData>();
            EnemyStrategyData strategy = new EnemyStrategyData();
            strategy.strategyType = EnemyStrategyData.strategyTypeEnum.StartUp;
            strategy.isLoop = false;
            strategy.exitStrategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isPossibleToStartWithoutBeingCalled = false;
            strategyData.Add(strategy);
            strategy = new EnemyStrategyData();
            strategy.strategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isLoop = true;
            strategy.exitStrategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isPossibleToStartWithoutBeingCalled = true;
            strategy.isBreakAble = true;
            EnemyStrategyData.branchTypes rand = new EnemyStrategyData.branchTypes();
            rand.odds = 80;
            rand.type = EnemyStrategyData.strategyTypeEnum.Engage;
            strategy.breakableList.Add(rand);
            rand = new EnemyStrategyData.branchTypes();
            rand.odds = 100;
            rand.type = EnemyStrategyData.strategyTypeEnum.Reposition;
            strategy.breakableList.Add(rand);
            strategy.isWounded = 20;
            strategy.isCritical = 40;
            strategy.isHeroRepeating = 50;
            strategy.isHeroProne = 0;
            strategy.isHeroCover = 0;
            strategyData.Add(strategy);
        }

        /// <summary>
        /// Resets the three counters and the three ids that getNextExamId hands out, so call it
        /// before a run of getNextExamId calls. A start count of 0 gives three returns of that
        /// value, 1 gives two, and 3 or more skips the value entirely.
        /// </summary>
        private void addDataValuesForReturn(int startCountA, int startCountB, int startCountC, int va, int vb, int vc)
        {
            countA = startCountA;
            countB = startCountB;
            countC = startCountC;
            valueA = va;
            valueB = vb;
            valueC = vc;
        }

        private int getNextExamId()
        {
            // The counters are spent in the order A, B, C, each allowing three returns. With
            // addDataValuesForReturn(0, 0, 0, 5, 6, 7), calls return 5, 5, 5, 6, 6, 6, 7, 7, 7,
            // and then 7 on every later call, because the final branch returns valueC without
            // counting.
            if (countA < 3)
            {
                countA++;return valueA;
            }
            else if (countB < 3)
            {
                countB++; return valueB;
            }
            else if (countC < 3)
            {
                countC++; return valueC;
            }
            else return valueC;

        }


    }
}

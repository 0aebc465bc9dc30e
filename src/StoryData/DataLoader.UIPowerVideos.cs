/*
 * Registers game data into a shared store: sprite clips for lower-level soldiers and the
 * interface, a fixed table of video ids mapped to physical video names, and groups of three power
 * entries. Clip registration is done through addClips, followed by changeOrigin or
 * changeClipOffset calls that adjust whichever clip the shared clip field currently holds, so each
 * adjustment must come straight after the addClips call for the same id. Videos and power entries
 * go into lists on masterCollection, which this partial class and its other parts share. Message
 * and story event loading is delegated to masterCollection itself.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using GenericActionGameDisplay;
using GenericActionGameDisplay.Data;

namespace StoryData
{
    partial class DataLoader
    {
        /// <summary>
        /// Registers the lower-level soldier clips, their effects and a robot, then builds a
        /// two-step enemy strategy list. Each changeOrigin call follows the addClips call with the
        /// same id because changeOrigin only acts on the current clip and prints "Error" if its id
        /// does not match.
        /// </summary>
        private void lowerLevelSoldiers()
        {
            // Clips 100, 101, 116 and 117 pass true for the second flag and get no origin change,
            // while most of the others below pass false and are given an explicit origin right
            // after.
            addClips("SoliderToAim", "LLAimingStraight", "LLSoldiers", 100, true, true, false, 0, 15, 0.00f);
            addClips("SoliderToAim", "FireStraight", "LLSoldiers", 101, true, true, false, 0, 10, 0.00f);
            addClips("SoliderToAim", "LLDizzyA", "LLSoldiers", 102, true, false, false, 0, 49, 0.00f);
            changeOrigin(102, new Vector2(2f, 18f));
            addClips("SoliderToAim", "LLDeadA", "LLSoldiers", 104, true, false, false, 0, 43, 0.00f);
            changeOrigin(104, new Vector2(22f, -3f));
            addClips("SoliderToAim", "LLDeadB", "LLSoldiers", 105, true, false, false, 0, 29, 0.00f);
            changeOrigin(105, new Vector2(33.5f, -4f));
            addClips("SoliderToAim", "LLDeadC", "LLSoldiers", 106, true, false, false, 0, 30, 0.00f);
            changeOrigin(106, new Vector2(34.3f, 5.3f));
            // Ids 107 and 108 read from the "LLSoldiersCompressed" sheet rather than "LLSoldiers";
            // the id sequence skips 103, 110 and 111.
            addClips("SoliderToAim", "LLDeadDFall", "LLSoldiersCompressed", 107, true, false, false, 0, 40, 0.00f);
            changeOrigin(107, new Vector2(15f, 4f));
            addClips("SoliderToAim", "LLDeadFFall", "LLSoldiersCompressed", 108, true, false, false, 0, 42, 0.00f);
            changeOrigin(108, new Vector2(21f, 5f));
            addClips("SoliderToAim", "LLDuckA", "LLSoldiers", 109, true, false, false, 0, 19, 0.00f);
            changeOrigin(109, new Vector2(11f, 1f));
            addClips("SoliderToAim", "LLDuckDeadA", "LLSoldiers", 112, true, false, false, 0, 20, 0.00f);
            changeOrigin(112, new Vector2(25f, -26f));
            addClips("SoliderToAim", "LLMoveA", "LLSoldiers", 113, true, false, false, 0, 8, 0.00f);
            changeOrigin(113, new Vector2(17f, 5f));
            // Reuses the LLMoveA image under a second id with the two integer arguments swapped
            // (8, 0 instead of 0, 8 for id 113), and gives it its own origin of (1, 5) instead of
            // (17, 5).
            addClips("SoliderToAim", "LLMoveA", "LLSoldiers", 114, true, false, false, 8, 0, 0.00f);
            changeOrigin(114, new Vector2(1f, 5f));
            // Unlike the soldier clips above, which all pass 0.00 as the last argument, the shield
            // passes 0.02; the effect clips from 130 onward also use non-zero values such as 0.01
            // and 0.011.
            addClips("SoliderToAim", "LLShield", "LLSoldiers", 115, true, false, false, 0, 49, 0.02f);
            changeOrigin(115, new Vector2(18f, -5f));
            addClips("SoliderToAim", "FireLeft", "LLSoldiers", 116, true, true, false, 0, 10, 0.00f);
            addClips("SoliderToAim", "FireRight", "LLSoldiers", 117, true, true, false, 0, 10, 0.00f);
            addClips("SoliderToAim", "LLSoldierMuzzleFlash", "LowerLevelsCompressed", 130, true, false, false, 0, 20, 0.01f);
            changeOrigin(130, new Vector2(13f, 7f));
            addClips("SoliderToAim", "BlueCorridorSparksHit", "LowerLevelsCompressed", 131, true, false, false, 0, 5, 0.01f);
            changeOrigin(131, new Vector2(37.2f, 35.8f));
            addClips("SoliderToAim", "BlueCorridorBloodBurstA", "LowerLevelsCompressed", 134, true, false, false, 0, 6, 0.011f);
            changeOrigin(134, new Vector2(23.8f, 17.9f));
            addClips("SoliderToAim", "BlueCorridorBloodSplatterA", "LowerLevelsCompressed", 135, true, false, false, 0, 19, 0.01f);
            // Clip 135 gets no origin change, so it keeps whatever origin addClips assigns.
            addClips("SoliderToAim", "LLBlastLeft", "LowerLevelsCompressed", 136, true, false, false, 0, 6, 0.011f);
            // This origin, (382, 250), is far larger than the soldier origins, which stay within a
            // few dozen units.
            changeOrigin(136, new Vector2(382f, 250f));
            addClips("SoliderToAim", "RobotA", "LLSoldiers", 120, true, false, false, 0, 29, 0.00f);
            addClips("SoliderToAim", "RobotAReady", "LLSoldiers", 121, true, false, false, 0, 10, 0.00f);
            // Registered under the "BigBlast" group rather than "SoliderToAim", and the only clip
            // in this method with the third flag set to true.
            addClips("BigBlast", "LLGreenFlare", "LowerLevelsCompressed", 122, true, false, true, 0, 1, 0.2f);
            changeOrigin(122, new Vector2(532f, 249f));

            // The strategy objects are built as plain data; strategy is reused as the variable for
            // each new entry, so each one must be a fresh EnemyStrategyData before its fields are
            // set, otherwise the earlier list entry would be modified.
            List<EnemyStrategyData> strategyList = new List<EnemyStrategyData>();
            EnemyStrategyData strategy = new EnemyStrategyData();
            EnemyStrategyData.branchTypes branch;

            // The first entry, StartUp, does not loop, exits to Wait, and cannot begin on its own
            // because isPossibleToStartWithoutBeingCalled is false.
            strategy.strategyType = EnemyStrategyData.strategyTypeEnum.StartUp;
            strategy.isLoop = false;
            strategy.exitStrategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isPossibleToStartWithoutBeingCalled = false;
            strategyList.Add(strategy);

            strategy = new EnemyStrategyData();
            // Wait loops and names itself as its exit, and it is the only entry here that may
            // start without being called.
            strategy.strategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isLoop = true;
            strategy.exitStrategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            strategy.isPossibleToStartWithoutBeingCalled = true;
            // Because Wait is breakable, it carries a breakableList of branches; two are added,
            // Engage with odds 80 and Reposition with odds 100, in that order.
            strategy.isBreakAble = true;
            // A new branchTypes is created for each branch so the two list entries stay distinct
            // objects.
            branch = new EnemyStrategyData.branchTypes();
            branch.odds = 80;
            branch.type = EnemyStrategyData.strategyTypeEnum.Engage;
            strategy.breakableList.Add(branch);
            branch = new EnemyStrategyData.branchTypes();
            branch.odds = 100;
            branch.type = EnemyStrategyData.strategyTypeEnum.Reposition;
            strategy.breakableList.Add(branch);
            // These thresholds are set only on the Wait entry; the StartUp entry keeps the
            // defaults of EnemyStrategyData.
            strategy.isWounded = 20;
            strategy.isCritical = 40;
            strategy.isHeroRepeating = 50;
            strategy.isHeroProne = 0;
            strategy.isHeroCover = 0;
            strategyList.Add(strategy);
        }

        /// <summary>
        /// Registers the interface clips 51 through 93 in a single guarded block, so calling it
        /// again after checkForClip(50) returns true adds nothing.
        /// </summary>
        public void addUIData()
        {
            // The guard tests id 50, while the clips added inside start at 51.
            if (!checkForClip(50))
            {
                addClips("UI", "ExamineAButton", "UI", 51, false, false, false, 0, 0, 0.00f);
                addClips("UI", "UIBottomUI", "UI", 52, false, false, false, 0, 0, 0.01f);
                // changeClipOffset sets the clip's position, unlike changeOrigin, which sets its
                // origin; both only act when the current clip's uniqueClipId equals the given id.
                changeClipOffset(52, new Vector2(0f, 143f));
                addClips("UI", "UIButtonAS", "UI", 53, false, false, false, 0, 0, 0.02f);
                changeClipOffset(53, new Vector2(413f, 159f));
                addClips("UI", "ExamineRingA", "UI", 54, false, false, false, 0, 0, 0.00f);
                addClips("UI", "ExamineRingB", "UI", 55, false, false, false, 0, 0, 0.00f);
                addClips("UI", "UILeftPanelUI", "UI", 56, false, false, false, 0, 0, 0.00f);
                changeClipOffset(56, new Vector2(4f, 49f));
                addClips("UI", "UIRightPanelUI", "UI", 57, false, false, false, 0, 0, 0.00f);
                changeClipOffset(57, new Vector2(210f, 47f));
                addClips("UI", "UISearchText", "UI", 58, false, false, false, 0, 0, 0.00f);
                addClips("UI", "UISearchValue", "UI", 59, false, false, false, 0, 0, 0.00f);
                addClips("UI", "UISearchValueEmpty", "UI", 60, false, false, false, 0, 0, 0.00f);
                addClips("UI", "UISelection", "UI", 61, false, false, false, 0, 0, 0.02f);
                changeClipOffset(61, new Vector2(16f, 57f));
                addClips("UI", "Target", "UI", 62, false, false, false, 0, 0, 0.00f);
                addClips("UI", "UITopUI", "UI", 63, false, false, false, 0, 0, 0.01f);
                addClips("UI", "UIExamine", "UI", 64, false, false, false, 0, 0, 0.00f);
                // The same "PowerBackground" image is registered twice, under ids 65 and 68.
                addClips("UI", "PowerBackground", "UI", 65, false, false, false, 0, 0, 0.00f);
                addClips("UI", "offline", "UI", 66, false, false, false, 0, 0, 0.011f);
                addClips("UI", "ON", "UI", 67, false, false, false, 0, 0, 0.012f);
                addClips("UI", "PowerBackground", "UI", 68, false, false, false, 0, 0, 0.00f);
                // Each colored ring is followed by its glow: rings use origin (82, 82) and glows
                // (91, 90.5), and each ring and its glow share the same last argument, for example
                // 0.0212 for orange and 0.021 for blue.
                addClips("UI", "OrangeRing", "UI", 69, false, false, false, 0, 0, 0.0212f);
                changeOrigin(69, new Vector2(82f, 82f));
                addClips("UI", "OrangeRingGlow", "UI", 70, false, false, false, 0, 0, 0.0212f);
                changeOrigin(70, new Vector2(91f, 90.5f));
                addClips("UI", "BlueRing", "UI", 71, false, false, false, 0, 0, 0.021f);
                changeOrigin(71, new Vector2(82f, 82f));
                addClips("UI", "BlueRingGlow", "UI", 72, false, false, false, 0, 0, 0.021f);
                changeOrigin(72, new Vector2(91f, 90.5f));
                addClips("UI", "GreenRing", "UI", 73, false, false, false, 0, 0, 0.022f);
                changeOrigin(73, new Vector2(82f, 82f));
                addClips("UI", "GreenRingGlow", "UI", 74, false, false, false, 0, 0, 0.022f);
                changeOrigin(74, new Vector2(91f, 90.5f));
                addClips("UI", "PurpleRing", "UI", 75, false, false, false, 0, 0, 0.023f);
                changeOrigin(75, new Vector2(82f, 82f));
                addClips("UI", "PurpleRingGlow", "UI", 76, false, false, false, 0, 0, 0.023f);
                changeOrigin(76, new Vector2(91f, 90.5f));
                addClips("UI", "BlackRing", "UI", 77, false, false, false, 0, 0, 0.023f);
                changeOrigin(77, new Vector2(82f, 82f));
                addClips("UI", "BlackRingGlow", "UI", 78, false, false, false, 0, 0, 0.023f);
                changeOrigin(78, new Vector2(91f, 90.5f));
                // The five "On" pieces all use origin (51, 51) and the same last argument, 0.0231.
                addClips("UI", "OrangeOn", "UI", 79, false, false, false, 0, 0, 0.0231f);
                changeOrigin(79, new Vector2(51f, 51f));
                addClips("UI", "BlueOn", "UI", 80, false, false, false, 0, 0, 0.0231f);
                changeOrigin(80, new Vector2(51f, 51f));
                addClips("UI", "GreenOn", "UI", 81, false, false, false, 0, 0, 0.0231f);
                changeOrigin(81, new Vector2(51f, 51f));
                addClips("UI", "BlackOn", "UI", 82, false, false, false, 0, 0, 0.0231f);
                changeOrigin(82, new Vector2(51f, 51f));
                addClips("UI", "PurpleOn", "UI", 83, false, false, false, 0, 0, 0.0231f);
                changeOrigin(83, new Vector2(51f, 51f));
                // DataFile is the only clip in this method with both of the first two flags true
                // and a non-zero last integer (20), matching the pattern of the animated soldier
                // clips.
                addClips("UI", "DataFile", "UI", 85, true, true, false, 0, 20, 0.0231f);
                addClips("UI", "BlasterPopup", "UI", 86, false, false, false, 0, 0, 0.00f);
                changeOrigin(86, new Vector2(138f, 140f));
                addClips("UI", "DMGButton", "UI", 87, false, false, false, 0, 0, 0.021f);
                // The three battery images share origin (111.5, 114); the side batteries use
                // negative y origins of -62.
                addClips("UI", "BatteryGreenM31", "UI", 88, false, false, false, 0, 0, 0.00f);
                changeOrigin(88, new Vector2(111.5f, 114f));
                addClips("UI", "BatteryNoir+", "UI", 89, false, false, false, 0, 0, 0.00f);
                changeOrigin(89, new Vector2(111.5f, 114f));
                addClips("UI", "BatteryReD47", "UI", 90, false, false, false, 0, 0, 0.00f);
                changeOrigin(90, new Vector2(111.5f, 114f));
                addClips("UI", "SideBattery2", "UI", 91, false, false, false, 0, 0, 0.01f);
                changeOrigin(91, new Vector2(22.5f, -62f));
                addClips("UI", "SideBattery3", "UI", 92, false, false, false, 0, 0, 0.01f);
                changeOrigin(92, new Vector2(36.5f, -62f));
                addClips("UI", "TakeCover", "UI", 93, false, false, false, 0, 0, 0.01f);
                // TakeCover is placed by offset, (902, 619), rather than by origin.
                changeClipOffset(93, new Vector2(902f, 619f));
            }
        }

        /// <summary>
        /// Delegates both loads to masterCollection, messages first and then story events, and adds
        /// no data of its own.
        /// </summary>
        public void addMessageStoryEvents() {
            masterCollection.addMessageData();
            masterCollection.addStoryEventData();
        }

        /// <summary>
        /// Empties the shared power list without adding anything.
        /// </summary>
        public void resetPowerData()
        {
            masterCollection.powerDataList.Clear();
        }

        /// <summary>
        /// Replaces the shared power list with three entries that share one instanceId and are
        /// numbered order 1, 2 and 3 with colorA, colorB and colorC. The list is cleared first, so
        /// only the most recent call's entries remain; for example addPowerData(5, "X", 40, 2, 3,
        /// a, b, c) leaves exactly three entries with instanceId 5.
        /// </summary>
        public void addPowerData(int id, string headerTxt, int nextStoryId, int videoTransA, int videoTransB, PowerData.color colorA, PowerData.color colorB, PowerData.color colorC)
        {
            masterCollection.powerDataList.Clear();
            PowerData data = new PowerData();
            data.instanceId = id;
            data.headerText = headerTxt;
            data.colorType = colorA;
            // Only the order-1 entry receives the header text, nextStoryId and both video
            // transition ids; entries 2 and 3 leave those fields at their defaults.
            data.order = 1;
            // Each entry gets its own pair of friction values: order 1 uses 0.00025 clockwise and
            // 0.00005 counter, order 2 uses 0.00015 and 0.00025, and order 3 uses 0.00015 for
            // both.
            data.clockwiseFrictionA = 0.00025f;
            data.counterFrictionA = 0.00005f;
            data.nextStoryId = nextStoryId;
            data.videoIdTransitionA = videoTransA;
            data.videoIdTransitionB = videoTransB;
            masterCollection.powerDataList.Add(data);

            data = new PowerData();
            data.instanceId = id;
            data.colorType = colorB;
            data.order = 2;
            data.clockwiseFrictionA = 0.00015f;
            data.counterFrictionA = 0.00025f;
            masterCollection.powerDataList.Add(data);
                                                                          
            data = new PowerData();
            data.instanceId = id;
            data.colorType = colorC;
            data.order = 3;
            data.clockwiseFrictionA = 0.00015f;
            data.counterFrictionA = 0.00015f;
            masterCollection.powerDataList.Add(data);
        }

        /// <summary>
        /// Fills masterCollection.myVideoRefList with a fixed table of id, physical name, play type
        /// and repeat flag. Ids are grouped in ranges (1–14, 100–138, 300–371) but are not
        /// contiguous, and the repeat flag is true only for the entries whose type is Loop.
        /// </summary>
        public void addVideoData() {
            addVideoRaw(1, "OpeningCredits", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(2, "HeroCasualSingleShotStraight", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(3, "ElevatorLockOn", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(4, "DoorOpenFromBigRoomAudio", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(5, "ElevatorRideUpA", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(6, "HeroCasualSingleShotRight", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(7, "CorridorAGuards", VideoData.VideoPlayType.Normal, false);
            // First Loop entry, and so the first with repeat set to true; the others in this block
            // play once.
            addVideoRaw(8, "StorageRoomALoop", VideoData.VideoPlayType.Loop, true);
            // ShowStatus is used twice in the table, here and for id 126.
            addVideoRaw(9, "HPTubeAudio", VideoData.VideoPlayType.ShowStatus, false);
            addVideoRaw(10, "SquareDoorOpen", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(11, "RoundDoor", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(12, "NessaTrainingAToB", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(13, "IanOfficeIntroB", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(14, "ElevatorRideUpB", VideoData.VideoPlayType.Normal, false);

            // From 100 onward several entries use PauseEnd, and one, 114, uses Death.
            addVideoRaw(100, "NessaVisorUpClose", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(103, "DataAssemble", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(104, "BlueSolidierVideoA", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(105, "DataInstructions", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(106, "BaseMenuQuick", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(108, "PreTrainingRoomCalypso", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(109, "NessaTrainingTransition", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(110, "NilesDeath", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(111, "OpeningAnimation", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(112, "LowerLevelGuardsA", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(113, "LowerLevelNessaWalkA", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(114, "NessaDiesLowerLevel", VideoData.VideoPlayType.Death, false);
            addVideoRaw(115, "LLDoorOpenClose", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(116, "OPP_HallwayWalkDoorLeft", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(117, "OPP_HallwayWalkRight", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(118, "OPP_PowerPlantDoorOpen", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(119, "OPP_FirstShadowCall", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(120, "OPP_Exit_ShadowSecondCall", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(121, "OPP_CubesToHallway", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(122, "OPP_MeetingToHallway", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(123, "OPP_HallwayToExit", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(124, "OPP_ExitToHallway", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(125, "OPP_HallwaytoCubes", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(126, "NessaShowerFull", VideoData.VideoPlayType.ShowStatus, false);
            addVideoRaw(127, "OPP_HallwayToMeetingRoom", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(128, "MeetingCalypsoHall", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(129, "OPP_SoldiersExitDropIn", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(130, "OPP_TransportArrives", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(131, "OPP_ProcessorFritz", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(132, "RobotA", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(134, "IntoVentLowerLevelA", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(135, "NessaCuttingCord", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(136, "SterlingOnlyHope", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(137, "ElevatorDownFromIan", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(138, "OPP_ThrowingBattery", VideoData.VideoPlayType.Normal, false);
            

            // Ids 300 and up are mostly ConversationPause clips; 331 to 333 are the exceptions
            // that use Normal.
            addVideoRaw(300, "CI_CalypsoCloseUp", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(301, "CI_CalypsoWelcome", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(302, "CI_NessaCloseUpCalypsoIntro", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(303, "CI_ReverseShotCalypso", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(304, "CI_NessaAnnoyedGuardsRoom", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(305, "CI_NessaGuardsRoom", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(306, "CI_NilesDeadHighShot", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(307, "CI_NilesDeadMidShot", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(308, "CI_NilesDeadNessaSadCloseup", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(309, "CI_NilesDeadNilesCloseup", VideoData.VideoPlayType.ConversationPause, false);
            // Physical names can repeat under different ids: "CI_NilesDeadNilesDead" is used for
            // both 310 and 312, and "CI_NessaAnnoyedGuardsRoom" for both 304 and 336. addVideoRaw
            // adds each call as a new entry with no lookup of earlier ones.
            addVideoRaw(310, "CI_NilesDeadNilesDead", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(311, "CI_NilesGuardsRoom", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(312, "CI_NilesDeadNilesDead", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(313, "CI_TraingGuardCloseUp", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(314, "CI_TrainingGuardsGroupShot", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(315, "CI_OPP_NessaPhoneCloseupFrownOPP", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(316, "CI_OPP_NessaPhoneLongPowerPlant", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(317, "CI_OPP_ShadowCallA", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(318, "CI_OPP_ShadowCallB", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(319, "CI_OPP_NessaPhoneMediumPowerPlant", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(320, "CI_OPP_Exit_NessaMedium", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(321, "CI_OPP_NessaFoundForms", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(322, "CI_OPP_NessaReading", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(323, "CI_OPP_NessaKiosikA", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(324, "CI_OPP_NessaKiosikHappy", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(325, "CI_OPP_LoginKiosik", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(326, "CI_OPP_LoginKiosikOK", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(327, "CI_OPP_RobotGreetings", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(328, "CI_OPP_NessaRobot", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(329, "CI_OPP_RobotMeetingB", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(330, "CI_OPP_NessaBored", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(331, "CI_OPP_TPSFormNoMeeting", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(332, "CI_OPP_TPSFormOK", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(333, "CI_OPP_TPSFormBadID", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(334, "CI_OPP_TPSFormSubmit", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(335, "CI_OPP_InsideTransportA", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(336, "CI_NessaAnnoyedGuardsRoom", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(342, "DeadB", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(343, "CI_OPP_NessaOpensLockerA", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(344, "CI_OfficeIanCloseHappy", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(345, "CI_OfficeIanCloseNetural", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(346, "CI_OfficeIanMidShot", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(347, "CI_OfficeNessaCloseUp", VideoData.VideoPlayType.ConversationPause, false);
            addVideoRaw(348, "CI_OfficeNessaMidShot", VideoData.VideoPlayType.ConversationPause, false);

            // All looping videos in this group pass repeat true alongside the Loop type.
            addVideoRaw(349, "BlasterUpgrade25", VideoData.VideoPlayType.Loop, true);
            addVideoRaw(350, "PowerCoreA", VideoData.VideoPlayType.Loop, true);
            addVideoRaw(351, "TransportCrash", VideoData.VideoPlayType.Normal, false);
            addVideoRaw(352, "BatteryAdams42", VideoData.VideoPlayType.Loop, true);
            addVideoRaw(353, "BatteryFaberTrout", VideoData.VideoPlayType.Loop, true);
            addVideoRaw(354, "SoftwareUpgradeEnergy", VideoData.VideoPlayType.Loop, true);
            addVideoRaw(355, "BlasterUpgradeSwitch", VideoData.VideoPlayType.Loop, true);
            // The same death video is registered under both 356 and 370, so either id resolves to
            // "NessaKilledGenericA".
            addVideoRaw(356, "NessaKilledGenericA", VideoData.VideoPlayType.Death, false);
            addVideoRaw(370, "NessaKilledGenericA", VideoData.VideoPlayType.Death, false);

           

            // Ids 357 to 369 all use PauseEnd.
            addVideoRaw(357, "LoadA", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(358, "LoadB", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(359, "LoadC", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(360, "LoadD", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(361, "LoadE", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(362, "LoadStart", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(363, "LoadPressStart", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(364, "StartMenuEmpty", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(365, "StartMenu", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(366, "MusicExtra", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(367, "Credits", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(368, "ExtraBureau", VideoData.VideoPlayType.PauseEnd, false);
            addVideoRaw(369, "CheckPoint", VideoData.VideoPlayType.PauseEnd, false);

            addVideoRaw(371, "SoldierVideo2", VideoData.VideoPlayType.PauseEnd, false);

}

        /// <summary>
        /// Builds one VideoData from the four arguments and appends it to myVideoRefList; ids and
        /// names are stored as given, with no range or duplicate check, so list order follows call
        /// order.
        /// </summary>
        private void addVideoRaw(int id, string name, VideoData.VideoPlayType type, bool repeat) {
            VideoData newVideo = new VideoData();
            newVideo.videoId = id;
            newVideo.videoNamePhysical = name;
            newVideo.videoPlayType = type;
            newVideo.repeatPlay = repeat;
            masterCollection.myVideoRefList.Add(newVideo);
        }

        /// <summary>
        /// Sets the origin of the shared clip field only if its uniqueClipId equals clipId;
        /// otherwise it writes "Error" to the console and changes nothing, so it must be called
        /// while that clip is still the current one.
        /// </summary>
        private void changeOrigin(int clipId, Vector2 origin) {
            if (clip.uniqueClipId == clipId)
                clip.origin = origin;
            else
                Console.WriteLine("Error");
        }

        /// <summary>
        /// Same id check as changeOrigin, but writes the position instead of the origin; a
        /// mismatched id writes "Error" to the console and leaves the clip unchanged.
        /// </summary>
        private void changeClipOffset(int clipId, Vector2 position) {
            if (clip.uniqueClipId == clipId)
                clip.position = position;
            else
                Console.WriteLine("Error");
        }


    }
}

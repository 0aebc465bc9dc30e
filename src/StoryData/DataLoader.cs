/*
 * Turns a numeric room id into the data for that room. enemeyLoader and backGroundLoader each
 * switch on refId, call a per-room builder, then compare refId with the id from their previous
 * call and report through an out flag whether the caller's manager needs a reset. Background
 * builders such as BGRoomA_1 register display clips through addClips, fill the shared stateData
 * list with one BGStateData per room clip, refill the caller's cover list and set power data, and
 * loadHeroDataNormal registers the hero's clips the same way. findCurrentTextures and addTexture
 * gather the texture names behind the current stateData into deleteTextures without duplicates,
 * while resetClips blanks every clip in the display library.
 */
using System.Collections.Generic;


using StoryData;
using Microsoft.Xna.Framework;
using GenericActionGameDisplay;
using GenericActionGameDisplay.Data;

namespace StoryData
{
	partial class DataLoader
	{
        /// <summary>
        /// Rebuilds the enemy setup for room refId. The four enemy display lists are emptied, the
        /// room's wave builder refills enemyWaveList, and one enemy AI entry is added using three
        /// per-scene counts read from coreSaveData plus its difficulty. The shared AI sample is
        /// then reset, and resetEnemyManager comes out false only when refId equals the id from the
        /// previous call.
        /// </summary>
        public void enemeyLoader(int refId, out bool resetEnemyManager, List<string> texturesToDelete, CurrentDisplayManagers currentDM, CoreSaveData coreSaveData)
        {
            // These four lists are cleared before the switch, so they end up empty for every
            // refId, including ids that fall to the default branch.
            currentDM.enemyDM.enemyDMSoldiersBlue.Clear();
            currentDM.enemyDM.enemyDMBlueCorridorA.Clear();
            currentDM.enemyDM.enemyDMLowerLevel.Clear();
            currentDM.enemyDM.enemyDMTrainingRobot.Clear();

            // Ids with no case here, such as background rooms 3 or 110, fall to default and get no
            // waves.
            switch (refId)
            {
                #region scene1 BG

                case 1:
                    {
                        // Each case clears enemyWaveList before calling its wave builder, so waves
                        // from the previously loaded room are gone before the new ones are built.
                        enemyWaveList.Clear();
                        blueSolidiersA();
                        // The three counts come from the EnemiesInScene_1 to _3 save slots and are
                        // passed with the room's managerUserId. Cases 1, 5 and 16 share the
                        // blueSolidiersA waves and differ only in this id.
                        addEnemyAIRoomA(currentDM, EnemyDisplayManager.managerUserId.RoomA, coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_1), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_2), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_3),
                            coreSaveData.difficulty);
                        // resetAI is called last in every case, after the waves and the AI entry
                        // for the new room are in place.
                        currentDM.enemyAISampleA.resetAI();                        
                        break;
                    }
                case 2:
                    {
                        enemyWaveList.Clear();
                        lowerLevelSoldiers();
                        addEnemyAIRoomA(currentDM, EnemyDisplayManager.managerUserId.LowerLevel, coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_1), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_2), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_3),
                            coreSaveData.difficulty);
                        currentDM.enemyAISampleA.resetAI();
                        break;
                    }
                case 4:
                    {
                        enemyWaveList.Clear();
                        blueSolidiersACorridorA();
                        // Case 4 is the only one that goes through addEnemyAICorridorA; every
                        // other case uses addEnemyAIRoomA.
                        addEnemyAICorridorA(currentDM, EnemyDisplayManager.managerUserId.CorridorA, coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_1), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_2), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_3),
                            coreSaveData.difficulty);
                        currentDM.enemyAISampleA.resetAI();                 
                        break;
                    }
                case 5:
                    {
                        enemyWaveList.Clear();
                        blueSolidiersA();
                        addEnemyAIRoomA(currentDM, EnemyDisplayManager.managerUserId.RoomB, coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_1), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_2), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_3),
                            coreSaveData.difficulty);
                        currentDM.enemyAISampleA.resetAI();
                        break;
                    }
                case 16:
                    {
                        enemyWaveList.Clear();
                        blueSolidiersA();
                        addEnemyAIRoomA(currentDM, EnemyDisplayManager.managerUserId.OutSideCEO, coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_1), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_2), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_3),
                            coreSaveData.difficulty);
                        currentDM.enemyAISampleA.resetAI();
                        break;
                    }
                case 100:
                    {
                        enemyWaveList.Clear();
                        robotTrainingRoomA();
                        addEnemyAIRoomA(currentDM, EnemyDisplayManager.managerUserId.TrainRoomA, coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_1), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_2), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_3),
                            coreSaveData.difficulty);
                        currentDM.enemyAISampleA.resetAI();
                        break;
                    }
                case 101:
                    {
                        enemyWaveList.Clear();
                        robotTrainingRoomB();
                        // Rooms 101 and 103 read the EnemiesInScene_6 and _8 counts and pass 0 as
                        // the third count, where the other cases read slots 1 to 3.
                        addEnemyAIRoomA(currentDM, EnemyDisplayManager.managerUserId.TrainRoomB, coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_6), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_8), 0,
                            coreSaveData.difficulty);

                        currentDM.enemyAISampleA.resetAI();
                        break;
                    }
                case 103:
                    {
                        enemyWaveList.Clear();
                        lowerLevelSoldiers();
                        addEnemyAIRoomA(currentDM, EnemyDisplayManager.managerUserId.LowerLevelA, coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_6), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_8), 0,
                            coreSaveData.difficulty);

                        currentDM.enemyAISampleA.resetAI();
                        break;
                    }
                case 104:
                    {
                        enemyWaveList.Clear();
                        lowerLevelSoldiers();
                        addEnemyAIRoomA(currentDM, EnemyDisplayManager.managerUserId.LowerLevelB, coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_1), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_2), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_3),
                            coreSaveData.difficulty);
                        currentDM.enemyAISampleA.resetAI();
                        break;
                    }
                case 105:
                    {
                        enemyWaveList.Clear();
                        lowerLevelSoldiers();
                        addEnemyAIRoomA(currentDM, EnemyDisplayManager.managerUserId.LowerLevelC, coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_1), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_2), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_3),
                            coreSaveData.difficulty);
                        currentDM.enemyAISampleA.resetAI();
                        break;
                    }
                case 118:
                    {
                        enemyWaveList.Clear();
                        lowerLevelSoldiers();
                        addEnemyAIRoomA(currentDM, EnemyDisplayManager.managerUserId.PPO_Exit, coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_1), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_2), coreSaveData.getDataCountById(CoreSaveData.validValues.EnemiesInScene_3),
                            coreSaveData.difficulty);
                        currentDM.enemyAISampleA.resetAI();
                        break;
                    }
            #endregion
                // An unknown id only empties the wave list and adds no AI, but it is still
                // recorded as currentEnemeyId below.
                default:

                    enemyWaveList.Clear();
                    break;
            }

            // Example: a previous call with 5 left currentEnemeyId at 5. Calling again with 5
            // gives resetEnemyManager = false, while calling with 100 gives true and stores 100
            // for the next comparison.
            if (currentEnemeyId == refId)
                resetEnemyManager = false;
            else
                resetEnemyManager = true;

            // The id is stored after the comparison, so the flag always describes a change
            // relative to the call before this one.
            currentEnemeyId = refId;

        }

        /// <summary>
        /// Builds the clips, state data, cover list and, for some rooms, power data for background
        /// refId. Rooms 2 and 4 are two corridors with the same door setup, and room 3 does not touch
        /// the cover list.
        /// </summary>
        public void backGroundLoader(int refId, out bool resetBackgroundManager, List<string> texturesToDelete, List<CurrentDisplayManagers.coverData> coverDataList, VariablesPerm myVariablePerm)
        {
            // stateData is emptied first, so an id that reaches default ends with no background
            // state at all. The cover list is not cleared here and keeps its contents unless the
            // room builder clears it.
            stateData.Clear();

            // Only the rooms from 110 upward receive myVariablePerm. The others build from
            // coverDataList alone, and room 3 from neither.
            switch (refId)
            {
                #region scene1 BG

                case 1:
                    {
                        BGRoomA_1(coverDataList);
                        break;
                    }
                case 2:
                    {
                        BGCorridorA_2(coverDataList);
                        break;
                    }
                case 3:
                    {
                        BGStorageRoomA_3();
                        break;
                    }
                case 4:
                    {
                        BGCorridorB_4(coverDataList);
                        break;
                    }
                case 5:
                    {
                        BGRoomB_5(coverDataList);
                        break;
                    }
                case 16:
                    {
                        OutSideCEO(coverDataList);
                        break;
                    }
                case 100:
                    {
                        TrainRoomA(coverDataList);
                        break;
                    }
                case 101:
                    {
                        TrainRoomB(coverDataList);
                        break;
                    }
                case 102:
                    {
                        TrainRoomC(coverDataList);
                        break;
                    }
                case 103:
                    {
                        LowerLevelA(coverDataList);
                        break;
                    }
                case 104:
                    {
                        LowerLevelB(coverDataList);
                        break;
                    }
                case 105:
                    {
                        LowerLevelC(coverDataList);
                        break;
                    }
                case 110:
                    {
                        PPO_MainPowerRoom(coverDataList,myVariablePerm);
                        break;
                    }
                case 111:
                    {
                        PPO_SuitUpRoom(coverDataList,myVariablePerm);
                        break;
                    }
                case 112:
                    {
                        PPO_LockerRoom(coverDataList, myVariablePerm);
                        break;
                    }
                case 114:
                    {
                        PPO_Lobby(coverDataList, myVariablePerm);
                        break;
                    }
                case 115:
                    {
                        PPO_Hallway(coverDataList, myVariablePerm);
                        break;
                    }
                case 117:
                    {
                        PPO_Cubicals(coverDataList, myVariablePerm);
                        break;
                    }
                case 118:
                    {
                        PPO_Exit(coverDataList, myVariablePerm);
                        break;
                    }



                #endregion


                // An unknown id adds no clips or state, but it still replaces currentBGId below.
                default:
                    break;
            }

            // Same rule as the enemy flag: with currentBGId at 1, another call with 1 gives false,
            // while a call with 2 gives true and stores 2.
            if (currentBGId == refId)
                resetBackgroundManager = false;
            else
                resetBackgroundManager = true;

            currentBGId = refId;
        }

        /// <summary>
        /// Walks every texture in the display library and blanks each of its clips in place rather
        /// than removing them. Names become empty and uniqueClipId becomes -1, which no id
        /// registered in this file uses. The three flags turn off, frames, rotation and depth go to
        /// zero, scale goes to 1 and position goes to the origin.
        /// </summary>
        public void resetClips()
        {
            foreach (Display2dTexture mt in masterCollection.displayLibrary.textureClipsList)
            {
                foreach (DisplayDataClips dc in mt.clips)
                {
                    dc.clipName = "";
                    dc.baseImageName = "";
                    dc.myTextureMapName = "";
                    dc.uniqueClipId = -1;
                    dc.isFrameAnimated = false;
                    dc.isLoop = false;
                    dc.isPingPongRandom = false;
                    dc.startFrameNumber = 0;
                    dc.endFrameNumber = 0;
                    dc.scale = 1f;
                    dc.rotation = 0f;
                    dc.depthOffset = 0f;
                    dc.position = Vector2.Zero;
                }
            }
        }

        /// <summary>
        /// Collects into deleteTextures the texture name behind each clip referenced by the current
        /// stateData, so it reflects whichever background loader ran last. With an empty stateData,
        /// as after an unknown background id, nothing is added.
        /// </summary>
        public void findCurrentTextures()
        {
            Display2dTexture myTexture = new Display2dTexture();
            foreach (BGStateData bgD in stateData)
            {
                // Several state entries can resolve to the same texture, and addTexture keeps each
                // name once. For example, if clips 500 and 501 map to one texture, the second call
                // finds the name and adds nothing.
                addTexture(masterCollection.displayLibrary.getTextureByClipId(bgD.clipId));
            }
        }

        /// <summary>
        /// Appends textureName to deleteTextures only when no equal string is already there, using
        /// a linear scan that stops at the first match. With A and B present, adding A changes
        /// nothing and adding C gives A, B, C. String == also matches null, so a null name is
        /// stored at most once.
        /// </summary>
        public void addTexture(string textureName)
        {
            bool thereAlready = false;
            foreach (string siTD in deleteTextures)
                if (siTD == textureName)
                {
                    thereAlready = true;
                    break;
                }

            if (!thereAlready)
                deleteTextures.Add(textureName);
        }


		/// <summary>
		/// Registers the hero's clips under ids 0 to 42, with gaps. Names repeat (HeroSkirtToAim
		/// for ids 1, 4 and 5, HeroSingleShot for 7 to 11), so only the numeric id tells clips
		/// apart. Each changeOrigin or changePauseCount call uses the id added just before it.
		/// </summary>
		public void loadHeroDataNormal()
		{
            addClips("HeroSkirt", "BaseToAim", "NessaUniformClose", 0, false, false, false);
            addClips("HeroSkirtToAim", "BaseToAim", "NessaUniformClose", 1, true, false, false, 0, 5,0f);
            // Ids 2, 4 and 16 are the only hero clips with the last flag set, and each has Loop in
            // its clip name or base image.
            addClips("HeroSkirtAimingLoop", "BaseToAim", "NessaUniformClose", 2, true, false, true, 5, 20, 0f);


            //fireing
            addClips("HeroSkirtFireSingle", "MultiShots", "NessaUniformClose", 3, true, false, false, 2, 9);
            changeOrigin(3, new Vector2(1, -3));

            addClips("HeroSkirtToAim", "StandingLoop", "NessaUniformClose", 4, true, false, true, 0, 12);
            changePauseCount(4, 4);

            // Id 13 gives clip 1's frame pair in reverse order, 5 then 0, as id 5 does further
            // down.
            addClips("ReverseToStanding", "BaseToAim", "NessaUniformClose", 13, true, false, false, 5, 0);
            //clip 4 pause count 4

            //other
            addClips("HeroSkirtToAim", "BaseToAim", "NessaUniformClose", 5, true, false, false, 5, 0, 0f);

            addClips("HeroSkirtFireSingle", "MultiShots", "NessaUniformClose", 6, true, false, false, 10, 11);
            changeOrigin(6, new Vector2(1, -3));

            // Ids 7 to 11 differ only in their single frame (2, 4, 6, 8, 10) and a slightly
            // different negative depth, and they share the origin (57, 29).
            addClips("HeroSingleShot", "HeroMuzzleShots", "HeroMuzzleShots", 7, false, false, false, 2, 2, -.011221f);
            changeOrigin(7, new Vector2(57, 29));
            addClips("HeroSingleShot", "HeroMuzzleShots", "HeroMuzzleShots", 8, false, false, false, 4, 4, -.0112f);
            changeOrigin(8, new Vector2(57, 29));
            addClips("HeroSingleShot", "HeroMuzzleShots", "HeroMuzzleShots", 9, false, false, false, 6, 6, -.01121f);
            changeOrigin(9, new Vector2(57, 29));
            addClips("HeroSingleShot", "HeroMuzzleShots", "HeroMuzzleShots", 10, false, false, false, 8, 8, -.0111f);
            changeOrigin(10, new Vector2(57, 29));
            addClips("HeroSingleShot", "HeroMuzzleShots", "HeroMuzzleShots", 11, false, false, false, 10, 10, -.01121f);
            changeOrigin(11, new Vector2(57, 29));

            // Ids 14 and 15 have reversed partners later: 31 runs 8 to 0 against 14's 0 to 8, and
            // 32 runs 11 to 9 against 15's 9 to 11. Each partner keeps the same origin.
            addClips("NessaDuckA", "NessaDuckA", "NessaUniformClose", 14, true, false, false, 0, 8);
            changeOrigin(14, new Vector2(115, 32));
            addClips("NessaDuckB", "NessaDuckB", "NessaUniformClose", 15, true, false, false, 9, 11);
            changeOrigin(15, new Vector2(46, -74.5f));
            addClips("NessaDuckLoop", "NessaDuckB", "NessaUniformClose", 16, true, false, true, 12, 19);
            changeOrigin(16, new Vector2(46, -74.5f));

            addClips("MuzzleSmoke", "MuzzleSmoke", "HeroMuzzleShots", 12, true, false, false, 0, 14, -.011f);
            changeOrigin(12, new Vector2(57, 84));


            //**********movement left*******//
            addClips("HeroSkirtMoveLeftStart", "MoveLeft", "NessaUniformClose", 18, true, false, false, 0, 7);
            changeOrigin(18, new Vector2(48, -10));
            // Ids 19 and 20 split one base image at frame 4 (0 to 4, then 4 to 7). Ids 28 and 29
            // below play the same ranges backwards, 4 to 0 and 7 to 5, with their own origin (48,
            // -2).
            addClips("BigJumpLeft", "MoveLeftBig", "NessaUniformClose", 19, true, false, false, 0, 4);
            changeOrigin(19, new Vector2(192, -2));
            addClips("FinishJump", "MoveLeftBig", "NessaUniformClose", 20, true, false, false, 4, 7);
            changeOrigin(20, new Vector2(192,-2));

            //**********movement right********//
            addClips("HeroSkirtMoveRightStart", "MoveLeft", "NessaUniformClose", 26, true, false, false, 8, 7);
            changeOrigin(26, new Vector2(-1, -10));
            // Ids 26 and 27 reuse the MoveLeft base image with descending frames, 8 to 7 and then
            // 7 to 0.
            addClips("HeroSkirtMoveRight", "MoveLeft", "NessaUniformClose", 27, true, false, false, 7, 0);
            changeOrigin(27, new Vector2(-4, -10));
            addClips("MoveRightBig", "MoveLeftBig", "NessaUniformClose", 28, true, false, false, 4, 0);
            changeOrigin(28, new Vector2(48, -2));
            addClips("MoveRightBig", "MoveLeftBig", "NessaUniformClose", 29, true, false, false, 7, 5);
            changeOrigin(29, new Vector2(48, -2));

            addClips("ShieldHit", "ShieldEffect", "HeroMuzzleShots", 30, true, false, false, 0, 9, -.012f);
            changeOrigin(30, new Vector2(30, 0));

            addClips("NessaDuckA", "NessaDuckA", "NessaUniformClose", 31, true, false, false, 8, 0);
            changeOrigin(31, new Vector2(115, 32));
            addClips("NessaDuckB", "NessaDuckB", "NessaUniformClose", 32, true, false, false, 11, 9);
            changeOrigin(32, new Vector2(46, -74.5f));

            // Id 40 passes no frame or depth arguments, while 41 and 42 pass depths .012 and .013.
            // Ids 33 and 34 are a forward and a reversed hit animation sharing origin (10, 24).
            addClips("BloodOverlay", "BloodOverlayFG", "HeroBlood", 40, false, false, false);
            addClips("BloodOverlay", "BloodSplatA", "HeroBlood", 41, false, false, false, 0, 0, .012f);
            addClips("BloodOverlay", "BloodSplatB", "HeroBlood", 42, false, false, false, 0, 0, .013f);
            addClips("BloodOverlay", "NessaHitA", "NessaUniformClose", 33, true, false, false, 0, 9);
            changeOrigin(33, new Vector2(10, 24));
            addClips("BloodOverlay", "NessaHitA", "NessaUniformClose", 34, true, false, false, 9, 0);
            changeOrigin(34, new Vector2(10, 24));
        }

		#region scene1 BG
		/// <summary>
		/// Builds background room 1 in three stages. It first registers the clips (500 to 517 plus
		/// damage tags 525 and 526), then fills stateData with an entry per room clip, then
		/// replaces the caller's cover list and power data. The clip stage comes first because the
		/// state stage refers to those ids and reads base positions for 506 to 509 through
		/// getBGBasePosition.
		/// </summary>
		private void BGRoomA_1(List<CurrentDisplayManagers.coverData> coverDataList)
		{
            addClips("Background", "BaseRoomA", "BaseRoomACompressed", 500, false, false, false, 0, 0, .101f);
            addClips("Background", "BaseRoomSky", "BaseRoomACompressed", 501, false, false, false, 0, 0, .1f);
            addClips("Background", "BaseRoomJumpTube", "BaseRoomACompressed", 502, false, false, false, 0, 0, .3f);
            // Each offset is set right after the clip with the same id. The two versions of each
            // platform and door, such as 506 and 507 or 513 and 515, get identical offsets.
            changeClipOffset(502, new Vector2(235, 218)); 
			addClips("Background", "PlatformLeftDoorClose", "BaseRoomA", 503, false, false, false, 0, 0, .31f);
            changeClipOffset(503, new Vector2(996, 83));
            // 504 is the animated form of 503 (frames 0 to 5) and is named below as 503's
            // variableActionNextClipId.
            addClips("Background", "PlatformLeftDoorClose", "BaseRoomA", 504, true, false, false, 0, 5, .31f);
            changeClipOffset(504, new Vector2(996, 83));
            addClips("Background", "PlatformRightBase", "BaseRoomA", 505, false, false, false, 0, 0, .31f);
            changeClipOffset(505, new Vector2(0, 9));
            addClips("Background", "PlatformSoloLeft", "BaseRoomA", 506, false, false, false, 0, 0, .311f);
            changeClipOffset(506, new Vector2(629, 175));
            addClips("Background", "PlatformSoloLeft", "BaseRoomA", 507, true, false, false, 0, 10, .311f);
            changeClipOffset(507, new Vector2(629, 175));
            addClips("Background", "PlatformSoloRight", "BaseRoomA", 508, false, false, false, 0, 0, .311f);
            changeClipOffset(508, new Vector2(168, 115));
            addClips("Background", "PlatformSoloRight", "BaseRoomA", 509, true, false, false, 0, 10, .311f);
            changeClipOffset(509, new Vector2(168, 115));

            // 511 is the only clip in this room with both of the first two flags set.
            addClips("Background", "DoorControlBlink", "BaseRoomA", 511, true, true, false, 0, 10, .3101f);
            changeClipOffset(511, new Vector2(1001, 140)); 
            addClips("Background", "DoorControlDestroyed", "BaseRoomA", 512, true, false, false, 0, 10, .3101f);
            changeClipOffset(512, new Vector2(1001, 140));
            addClips("Background", "BaseADoorA", "BaseRoomA", 513, false, false, false, 0, 0, .1011f);
            changeClipOffset(513, new Vector2(488, 359)); 
            addClips("Background", "BaseADoorADamaged", "BaseRoomA", 515, false, false, false, 0, 0, .1011f);
            changeClipOffset(515, new Vector2(488, 359)); 
            addClips("Background", "BaseADoorB", "BaseRoomA", 514, false, false, false, 0, 0, .1011f);
            changeClipOffset(514, new Vector2(1039, 360));
            addClips("Background", "BaseADoorBDamaged", "BaseRoomA", 516, false, false, false, 0, 0, .1011f);
            changeClipOffset(516, new Vector2(1039, 360));

            addClips("Background", "BaseRoomGlowVinette", "BaseRoomACompressed", 510, false, false, false, 0, 0, .5f);

            #region Const Damage effects
            // The damage tag clips sit at depth 0 and are placed by origin rather than by clip
            // offset. State entries name them through defaultDamageTagClipId.
            addClips("PendingDamage", "BackHit", "BaseRoomACompressed", 525, false, false, false, 0, 0, 000);
            changeOrigin(525, new Vector2(7, 4));
            addClips("PendingDamage", "CeilingHit", "BaseRoomACompressed", 526, false, false, false, 0, 0, 000);
            changeOrigin(526, new Vector2(20, 9));
            #endregion

            #region crates
            // The crate sits at x offset 440 and is the clip tied to the first cover entry below,
            // whose span of 430 to 531 contains it.
            addClips("Crate", "CrateA", "RoomAEffects", 517, true, false, false,0,0,.3111f);
            changeClipOffset(517, new Vector2(440, 472));
            #endregion
			#region StateDataSetup
			//level data
			stateData.Clear();
			// Each entry below is a new BGStateData keyed by clipId and added to stateData. Most
			// entries point damagedNextClipId at themselves, while 506, 508 and 511 point it at
			// 507, 509 and 512.
			BGStateData myBGData = new BGStateData();
			myBGData.clipId = 500;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
			myBGData.isActive = true;
			myBGData.damagedNextClipId = myBGData.clipId;
			myBGData.defaultDamageTagClipId = 525;
            // Entry 500 is the only one flagged isDefaultDamageClip.
            myBGData.isDefaultDamageClip = true;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 501;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
			myBGData.isActive = true;
			myBGData.damagedNextClipId = myBGData.clipId;
            // 501 and 502 are the only entries using tag clip 526 and the GlassHitReverb sound;
            // the rest use tag 525 and set no damageSFX.
            myBGData.damageSFX = "GlassHitReverb";
            myBGData.defaultDamageTagClipId = 526;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 502;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
			myBGData.isActive = true;
			myBGData.damagedNextClipId = myBGData.clipId;
			myBGData.defaultDamageTagClipId = 526;
            myBGData.damageSFX = "GlassHitReverb";
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 503;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
			myBGData.isActive = true;
			// 503 has the lowest threshold set here, 10. Others set 100 (506, 508), 1000 (516) or
			// 1500 (517), and the rest leave it unset.
			myBGData.damageThreshHold = 10;
			myBGData.damagedNextClipId = myBGData.clipId;
			// 503 and 511 carry the same DoorClose action string but name different next clips,
			// 504 and 512.
			myBGData.variableAction = "DoorClose";                    
			myBGData.variableSFX = "DoorClosedBig";
			myBGData.variableActionNextClipId = 504;
			myBGData.defaultDamageTagClipId = 525;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			// 504 is the follow-on clip of 503 and sets no action, threshold or isActive of its
			// own.
			myBGData.clipId = 504;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            myBGData.damagedNextClipId = myBGData.clipId;
            myBGData.defaultDamageTagClipId = 525;
			stateData.Add(myBGData);
			
			myBGData = new BGStateData();
			myBGData.clipId = 505;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
			myBGData.isActive = true;
			myBGData.damagedNextClipId = myBGData.clipId;
			myBGData.defaultDamageTagClipId = 525;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 506;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
			myBGData.isActive = true;
            myBGData.examineDataID = 8;
			myBGData.damageThreshHold = 100;
			myBGData.variableAction = "LeftPlatformDown";
			myBGData.variableActionNextClipId = 507;
            myBGData.variableSFX = "ExplosionRobot";
            myBGData.defaultDamageTagClipId = 525;
			myBGData.isTargetOnlyDamage = true;
			// 506 takes damage only through its 124 by 51 target rectangle at (857, 217), tagged
			// DamageSpecial and paired with the clip's base position. 507 repeats the same
			// rectangle with its own base position.
			myBGData.addTargetRectable(new Rectangle(857, 217, 124, 51), BGStateData.targetRectangles.targetTypeEnum.DamageSpecial, getBGBasePosition(506));
			// Both damage and the LeftPlatformDown action lead from 506 to 507.
			myBGData.damagedNextClipId = 507;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 507;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
			// 507 starts inactive and carries examineDataID 9, the same value as 509.
			myBGData.isActive = false;
            myBGData.examineDataID = 9;
			myBGData.damagedNextClipId = 507;
            myBGData.defaultDamageTagClipId = 525;
			myBGData.addTargetRectable(new Rectangle(857, 217, 124, 51), BGStateData.targetRectangles.targetTypeEnum.DamageSpecial, getBGBasePosition(507));
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 508;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
			myBGData.isActive = true;
			myBGData.isTargetOnlyDamage = true;
			// 508 mirrors 506 for the right platform. It takes target-only damage through a 128 by
			// 50 rectangle at (172, 196) with threshold 100, and both damage and RightPlatformDown
			// lead to 509.
			myBGData.addTargetRectable(new Rectangle(172, 196, 128, 50), BGStateData.targetRectangles.targetTypeEnum.DamageSpecial, getBGBasePosition(508));
			myBGData.damageThreshHold = 100;
            myBGData.examineDataID = 7;
			myBGData.variableAction = "RightPlatformDown";                 
			myBGData.variableSFX = "ExplosionRobot";
			myBGData.variableActionNextClipId = 509;
            myBGData.defaultDamageTagClipId = 525;
			myBGData.damagedNextClipId = 509;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 509;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
			myBGData.isActive = false;
			myBGData.damagedNextClipId = 509;
			myBGData.addTargetRectable(new Rectangle(172, 196, 128, 50), BGStateData.targetRectangles.targetTypeEnum.DamageSpecial, getBGBasePosition(509));
            myBGData.examineDataID = 9;
            myBGData.defaultDamageTagClipId = 525;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 510;
			// 510 is the vignette clip at depth .5, the deepest value in this room, and one of two
			// FGBasic entries along with 517.
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.FGBasic;
			myBGData.isActive = true;
			myBGData.damagedNextClipId = myBGData.clipId;
			myBGData.defaultDamageTagClipId = 525;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 511;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
			myBGData.isActive = true;
			// 511 is the only entry marked snappable for explore and action, and both its damage
			// and its DoorClose action lead to 512.
			myBGData.isExploreSnappable = true;
			myBGData.isActionSnappable = true;
			myBGData.damagedNextClipId = 512;
			myBGData.defaultDamageTagClipId = 525;
			myBGData.variableAction = "DoorClose";
            myBGData.variableSFX = "DoorControlDestroyed";
			myBGData.variableActionNextClipId = 512;
			// The effect fields give a particle type, a position and a depth. 511 and 515 use
			// smoke at (1024, 174), while 513 and 514 use explosions at (531, 392) and (1079,
			// 402).
			myBGData.hasDamageEffect = true;
			myBGData.effectType = Game1.StateEffectParticles.SmokePlume;
			myBGData.effectDamagePosition = new Vector2(1024, 174);
			myBGData.effectDamageDepth = .3201f;
            myBGData.examineDataID = 3;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 512;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            myBGData.examineDataID = 6;
			myBGData.damagedNextClipId = 512;
			myBGData.defaultDamageTagClipId = 525;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 513;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
			myBGData.isActive = true;
			myBGData.damagedNextClipId = myBGData.clipId;
            myBGData.examineDataID = 1;
			myBGData.hasDamageEffect = true;
			myBGData.effectType = Game1.StateEffectParticles.Explosions;
			myBGData.effectDamagePosition = new Vector2(531, 392);
			myBGData.effectDamageDepth = .3201f;
			// The DoorABlasted and DoorBDamaged actions move 513 to 515 and 514 to 516, the
			// Damaged clips registered above with matching offsets.
			myBGData.variableAction = "DoorABlasted";
			myBGData.variableActionNextClipId = 515;
			myBGData.variableSFX = "DoorControlDestroyed";
			myBGData.defaultDamageTagClipId = 525;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 515;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
			myBGData.isActive = false;
			myBGData.damagedNextClipId = myBGData.clipId;
            myBGData.examineDataID = 2;
			myBGData.hasDamageEffect = true;
			myBGData.effectType = Game1.StateEffectParticles.SmokePlume;
			myBGData.effectDamagePosition = new Vector2(1024, 174);
			myBGData.effectDamageDepth = .3201f;
			myBGData.defaultDamageTagClipId = 525;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 514;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
			myBGData.isActive = true;
			myBGData.damagedNextClipId = myBGData.clipId;
			myBGData.variableAction = "DoorBDamaged";
			myBGData.variableActionNextClipId = 516;
            myBGData.examineDataID = 4;
			myBGData.hasDamageEffect = true;
			myBGData.effectType = Game1.StateEffectParticles.Explosions;
			myBGData.effectDamagePosition = new Vector2(1079, 402);
			myBGData.effectDamageDepth = .3201f;
			myBGData.variableSFX = "DoorControlDestroyed";
            myBGData.defaultDamageTagClipId = 525;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 516;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
			myBGData.isActive = false;
			myBGData.damagedNextClipId = myBGData.clipId;
            myBGData.examineDataID = 5;
            // 516 starts inactive with threshold 1000 and no action of its own.
            myBGData.damageThreshHold = 1000;
            myBGData.defaultDamageTagClipId = 525;
			stateData.Add(myBGData);

			myBGData = new BGStateData();
			myBGData.clipId = 517;
			myBGData.baseType = BackgroundDisplayManager.baseStateEnum.FGBasic;
			myBGData.isActive = true;
			myBGData.damageThreshHold = 1500;
			myBGData.defaultDamageTagClipId = 525;
			// 517, the crate, is given a damage animation (id 1) and threshold 1500 and sets no
			// next clip id.
			myBGData.hasDamageAnimation = true;
			myBGData.damageAnimationId = 1;
			stateData.Add(myBGData);
			#endregion

			#region CoverSetup
			// The caller's list is emptied before refilling, so cover from the previous room does
			// not remain here. Room loaders that never clear it leave the old entries in place.
			coverDataList.Clear();
			CurrentDisplayManagers.coverData myCD = new CurrentDisplayManagers.coverData();
			myCD.xStart = 430;
			myCD.xEnd = 531 ;
			myCD.bgClipId = 517;
			myCD.isAvailable = true;
			coverDataList.Add(myCD);

			// The second entry spans x 300 to 900 with bgClipId -1, an id no clip in this room
			// uses, and is flagged isRoomSettings.
			myCD = new CurrentDisplayManagers.coverData();
            myCD.xStart = 300;
            myCD.xEnd = 900;
			myCD.bgClipId = -1;
			myCD.isAvailable = true;
            myCD.isRoomSettings = true;
			coverDataList.Add(myCD);
			#endregion

            // resetPowerData is called before the single addPowerData call, so room 1 registers
            // its one power entry after the reset.
            resetPowerData();
            addPowerData(1, "Security Door", 2, 5, 7, PowerData.color.Orange, PowerData.color.Green, PowerData.color.Purple);
        
        }
		#endregion


	}
}

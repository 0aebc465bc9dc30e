/*
 * Builds enemy encounters for rooms and corridors, and registers the corridor soldiers' clips and
 * strategy steps. Each add method fills display-manager lists on currentDM.enemyDM and appends
 * matching EnemyWaveAIData entries to enemyWaveList; each entry's instanceId repeats the small
 * per-room index passed as addInstance's first argument. Both add methods first call
 * addDataValuesForReturn with the caller's three counts and 100, 101 and 102, the same ids
 * blueSolidiersACorridorA registers clips under. Most enemies take their id from a getNextExamId
 * call made just before their addInstance call, so call order decides which id each enemy gets.
 * This file never clears enemyWaveList; only addEnemyAICorridorA empties manager lists before
 * filling them.
 */
using System.Collections.Generic;
using GenericActionGameDisplay;
using GenericActionGameDisplay.Data;
using static GenericActionGameDisplay.EnemyAISampleA;

namespace StoryData
{
    partial class DataLoader
    {
        /// <summary>
        /// Chooses one setup by comparing roomId against the managerUserId values in turn. A roomId
        /// that matches none of them adds no managers and no wave entries, though the
        /// addDataValuesForReturn call below has already run. difficulty reaches the blue-soldier
        /// and lower-level managers, but not the training robots.
        /// </summary>
        private void addEnemyAIRoomA(GenericActionGameDisplay.CurrentDisplayManagers currentDM, int roomId, int countData1, int countData2, int countData3, CoreSaveData.gameDifficultySetting difficulty)
        {
            // Runs for every roomId, matched or not, before any branch is chosen; the two training
            // rooms call it a second time with their own values.
            addDataValuesForReturn(countData1, countData2, countData3, 100, 101, 102);   

            // Stays -1 only when no branch matches; each branch assigns it from getNextExamId
            // before passing it to addInstance.
            int instanceId = -1;

            if (roomId == EnemyDisplayManager.managerUserId.RoomA)
            {

                EnemyDisplayManagerBlueTwoLevels tempDM = new EnemyDisplayManagerBlueTwoLevels();
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerBlueTwoLevels();                        
                // The first argument, 0 here, is the per-room index that the wave entries below
                // repeat as instanceId, while the getNextExamId value goes in sixth position.
                tempDM.addInstance(0, new Microsoft.Xna.Framework.Vector2(550, 392), 0f, 60, 20, instanceId, 0.30f, 0.16f, 20, masterCollection, 100, currentDM, myRandom, EnemyDisplayManagerBlueTwoLevels.levelPositionType.lower, difficulty);    
                // Each manager is added as soon as it is set up, so enemyDMSoldiersBlue receives
                // them in index order 0, then 1.
                currentDM.enemyDM.enemyDMSoldiersBlue.Add(tempDM);
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerBlueTwoLevels();
                // Same arguments as the first soldier except x 694 and 150 in place of 100 after
                // masterCollection; both stand on the lower level.
                tempDM.addInstance(1, new Microsoft.Xna.Framework.Vector2(694, 392), 0f, 60, 20, instanceId, 0.30f, 0.16f, 20, masterCollection, 150, currentDM, myRandom, EnemyDisplayManagerBlueTwoLevels.levelPositionType.lower, difficulty);
                currentDM.enemyDM.enemyDMSoldiersBlue.Add(tempDM);


                // One wave entry per soldier, with enemyType 1, wave 1 and StandFight; instanceId
                // 0 and 1 match the addInstance indices, and moveToPosition stays at Vector2.Zero.
                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                ai1.enemyType = 1;   //blue soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 0;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 1;   //blue soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 1;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
            }

            else if (roomId == EnemyDisplayManager.managerUserId.LowerLevel)
            {     
                int random = 3 + myRandom.Next(4);
                random++;
                EnemyDisplayManagerLowerLevel tempDM = new EnemyDisplayManagerLowerLevel();
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerLowerLevel();                        
                // Fixed values 5 and 4 follow myRandom for these two managers, where LowerLevelB
                // and LowerLevelC pass the random value for index 0; these managers take 0.016f
                // where blue soldiers take 0.16f.
                tempDM.addInstance(0, new Microsoft.Xna.Framework.Vector2(503, 235), 0f, 60, 20, instanceId, 0.30f, 0.016f, 1, masterCollection, 100, currentDM, myRandom, 5, false, difficulty);    
                currentDM.enemyDM.enemyDMLowerLevel.Add(tempDM);
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerLowerLevel();
                tempDM.addInstance(1, new Microsoft.Xna.Framework.Vector2(653, 233), 0f, 60, 20, instanceId, 0.30f, 0.016f, 1, masterCollection, 150, currentDM, myRandom, 4, false, difficulty);
                currentDM.enemyDM.enemyDMLowerLevel.Add(tempDM);
                instanceId = getNextExamId();


                // enemyType 4 is used here and in every other branch that creates lower-level
                // managers, as 1 goes with blue soldiers and 3 with training robots.
                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                ai1.enemyType = 4;
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 0;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);

                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 4;
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 1;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
            }

            else if (roomId == EnemyDisplayManager.managerUserId.RoomB)
            {                       
                EnemyDisplayManagerBlueTwoLevels tempDM = new EnemyDisplayManagerBlueTwoLevels();
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerBlueTwoLevels();
                // Three blue soldiers on the upper level, with 1 instead of 20 as the ninth
                // argument; the third one sits between the first two at x 559 and takes 120.
                tempDM.addInstance(0, new Microsoft.Xna.Framework.Vector2(459, 100), 0f, 60, 20, instanceId, 0.30f, 0.16f, 1, masterCollection, 100, currentDM, myRandom, EnemyDisplayManagerBlueTwoLevels.levelPositionType.upper, difficulty);    
                currentDM.enemyDM.enemyDMSoldiersBlue.Add(tempDM);
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerBlueTwoLevels();
                tempDM.addInstance(1, new Microsoft.Xna.Framework.Vector2(735, 109), 0f, 60, 20, instanceId, 0.30f, 0.16f, 1, masterCollection, 150, currentDM, myRandom, EnemyDisplayManagerBlueTwoLevels.levelPositionType.upper, difficulty);
                currentDM.enemyDM.enemyDMSoldiersBlue.Add(tempDM);
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerBlueTwoLevels();
                tempDM.addInstance(2, new Microsoft.Xna.Framework.Vector2(559, 100), 0f, 60, 20, instanceId, 0.30f, 0.16f, 1, masterCollection, 120, currentDM, myRandom, EnemyDisplayManagerBlueTwoLevels.levelPositionType.upper, difficulty);
                currentDM.enemyDM.enemyDMSoldiersBlue.Add(tempDM);

                // Three entries, one for each index 0, 1 and 2, all StandFight in wave 1.
                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                ai1.enemyType = 1;   //blue soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 0;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);

                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 1;   //blue soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 1;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);

                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 1;   //blue soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 2;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
            }

            else if (roomId == EnemyDisplayManager.managerUserId.TrainRoomA)    
            {              
                // This is the second call on this path after the one at the top of the method:
                // countData3 becomes 0, and 105, 108, 105 take the place of 100, 101, 102.
                addDataValuesForReturn(countData1, countData2, 0, 105, 108, 105);
                instanceId = getNextExamId();
                EnemyDisplayTrainingRobot tempDM = new EnemyDisplayTrainingRobot();
                // The training-robot overload ends with an int (1 here, 2 in TrainRoomB) instead
                // of a level or flag and difficulty, and passes 0.21f as the third argument where
                // soldiers pass 0f.
                tempDM.addInstance(0, new Microsoft.Xna.Framework.Vector2(532, 247), 0.21f, 0, 60, instanceId, 0.30f, 0.30f, 1, masterCollection, 0, currentDM, myRandom, 1);                             
                currentDM.enemyDM.enemyDMTrainingRobot.Add(tempDM);

                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                ai1.enemyType = 3;   //training robot
                ai1.wave = 1;
                // Training robot entries take TrainingWait as their goal where soldier entries
                // take StandFight.
                ai1.goal = EnemyDataManger.goalEnum.TrainingWait;
                ai1.instanceId = 0;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
            }

            else if (roomId == EnemyDisplayManager.managerUserId.TrainRoomB)  
            {
                addDataValuesForReturn(countData1, countData2, 0, 105, 108, 105);   
                EnemyDisplayTrainingRobot tempDM = new EnemyDisplayTrainingRobot();
                tempDM.addInstance(0, new Microsoft.Xna.Framework.Vector2(532, 247), 0.21f, 0, 60, 105, 0.30f, 0.30f, 1, masterCollection, 0, currentDM, myRandom, 2);             
                currentDM.enemyDM.enemyDMTrainingRobot.Add(tempDM);
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayTrainingRobot();
                // The three robots share y 247 and differ only in x (532, 371, 687) and index,
                // with 2 as the final argument for each.
                tempDM.addInstance(1, new Microsoft.Xna.Framework.Vector2(371, 247), 0.21f, 0, 60, instanceId, 0.30f, 0.30f, 1, masterCollection, 0, currentDM, myRandom,2);  
                currentDM.enemyDM.enemyDMTrainingRobot.Add(tempDM);
                instanceId = getNextExamId(); 
                tempDM = new EnemyDisplayTrainingRobot();
                tempDM.addInstance(2, new Microsoft.Xna.Framework.Vector2(687, 247), 0.21f, 0, 60, instanceId, 0.30f, 0.30f, 1, masterCollection, 0, currentDM, myRandom,2);               
                currentDM.enemyDM.enemyDMTrainingRobot.Add(tempDM);

                // One TrainingWait entry per robot index, 0 to 2.
                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                ai1.enemyType = 3;   //training robot
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.TrainingWait;
                ai1.instanceId = 0;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);

                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 3;   //training robot
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.TrainingWait;
                ai1.instanceId = 1;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);

                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 3;   //training robot
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.TrainingWait;
                ai1.instanceId = 2;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
            }
            else if (roomId == EnemyDisplayManager.managerUserId.OutSideCEO)                   
            {
                EnemyDisplayManagerBlueTwoLevels tempDM = new EnemyDisplayManagerBlueTwoLevels();
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerBlueTwoLevels();
                // The same two lower-level blue soldiers as in RoomA, moved up to y 254 from 392.
                tempDM.addInstance(0, new Microsoft.Xna.Framework.Vector2(550, 254), 0f, 60, 20, instanceId, 0.30f, 0.16f, 20, masterCollection, 100, currentDM, myRandom, EnemyDisplayManagerBlueTwoLevels.levelPositionType.lower, difficulty);
                currentDM.enemyDM.enemyDMSoldiersBlue.Add(tempDM);
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerBlueTwoLevels();
                tempDM.addInstance(1, new Microsoft.Xna.Framework.Vector2(694, 254), 0f, 60, 20, instanceId, 0.30f, 0.16f, 20, masterCollection, 150, currentDM, myRandom, EnemyDisplayManagerBlueTwoLevels.levelPositionType.lower, difficulty);
                currentDM.enemyDM.enemyDMSoldiersBlue.Add(tempDM);


                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                ai1.enemyType = 1;   //blue soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 0;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 1;   //blue soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 1;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
            }

            else if (roomId == EnemyDisplayManager.managerUserId.LowerLevelA)   
            {
                int random = 3 + myRandom.Next(4);
                random++;
                EnemyDisplayManagerLowerLevel tempDM = new EnemyDisplayManagerLowerLevel();
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerLowerLevel();
                // Only one manager is placed here, and it uses index 1 rather than 0, with a fixed
                // 8 after myRandom.
                tempDM.addInstance(1, new Microsoft.Xna.Framework.Vector2(753, 233), 0f, 60, 20, instanceId, 0.30f, 0.016f, 1, masterCollection, 150, currentDM, myRandom, 8, false, difficulty);
                currentDM.enemyDM.enemyDMLowerLevel.Add(tempDM);
                instanceId = getNextExamId();

                // The single entry names index 1 to match the addInstance call above.
                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                ai1.enemyType = 4;
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 1;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
            }
            else if (roomId == EnemyDisplayManager.managerUserId.LowerLevelB)           
            {
                // random is 3 plus myRandom.Next(4), which returns 0 to 3, then incremented, so it
                // lands in 4 to 7; for example, a draw of 2 gives 5, then 6, which is passed below
                // for index 0.
                int random = 3 + myRandom.Next(4);
                random++;
                EnemyDisplayManagerLowerLevel tempDM = new EnemyDisplayManagerLowerLevel();
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerLowerLevel();
                tempDM.addInstance(0, new Microsoft.Xna.Framework.Vector2(303, 235), 0f, 60, 20, instanceId, 0.30f, 0.016f, 1, masterCollection, 100, currentDM, myRandom, random, false, difficulty);
                currentDM.enemyDM.enemyDMLowerLevel.Add(tempDM);
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerLowerLevel();
                // The second manager passes a fixed 8 and true; it is the only lower-level
                // addInstance call in this method with that flag set, and it sits at 532, 249.
                tempDM.addInstance(1, new Microsoft.Xna.Framework.Vector2(532, 249), 0f, 60, 20, instanceId, 0.30f, 0.016f, 1, masterCollection, 150, currentDM, myRandom, 8, true, difficulty);
                currentDM.enemyDM.enemyDMLowerLevel.Add(tempDM);
                instanceId = getNextExamId();


                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                ai1.enemyType = 4;
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 0;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);

                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 4;
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 1;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
            }

            else if (roomId == EnemyDisplayManager.managerUserId.LowerLevelC)  
            {
                int random = 3 + myRandom.Next(4);
                random++;
                EnemyDisplayManagerLowerLevel tempDM = new EnemyDisplayManagerLowerLevel();
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerLowerLevel();
                // Matches LowerLevelB for index 0, including the random value, but index 1 here is
                // at 753, 233 with the flag false.
                tempDM.addInstance(0, new Microsoft.Xna.Framework.Vector2(303, 235), 0f, 60, 20, instanceId, 0.30f, 0.016f, 1, masterCollection, 100, currentDM, myRandom, random, false, difficulty);
                currentDM.enemyDM.enemyDMLowerLevel.Add(tempDM);
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerLowerLevel();
                tempDM.addInstance(1, new Microsoft.Xna.Framework.Vector2(753, 233), 0f, 60, 20, instanceId, 0.30f, 0.016f, 1, masterCollection, 150, currentDM, myRandom, 8, false, difficulty);
                currentDM.enemyDM.enemyDMLowerLevel.Add(tempDM);
                instanceId = getNextExamId();


                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                ai1.enemyType = 4;
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 0;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);

                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 4;
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 1;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
            }

            else if (roomId == EnemyDisplayManager.managerUserId.PPO_Exit)  
            {
                int random = 3 + myRandom.Next(4);
                random++;
                EnemyDisplayManagerLowerLevel tempDM = new EnemyDisplayManagerLowerLevel();
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerLowerLevel();
                // Both managers pass 11 as the ninth argument, where other lower-level rooms pass
                // 1, and they use the fixed values 7 and 8 after myRandom.
                tempDM.addInstance(0, new Microsoft.Xna.Framework.Vector2(303, 235), 0f, 60, 20, instanceId, 0.30f, 0.016f, 11, masterCollection, 100, currentDM, myRandom, 7, false, difficulty);
                currentDM.enemyDM.enemyDMLowerLevel.Add(tempDM);
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerLowerLevel();
                tempDM.addInstance(1, new Microsoft.Xna.Framework.Vector2(753, 233), 0f, 60, 20, instanceId, 0.30f, 0.016f, 11, masterCollection, 150, currentDM, myRandom, 8, false, difficulty);
                currentDM.enemyDM.enemyDMLowerLevel.Add(tempDM);
                instanceId = getNextExamId();


                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                ai1.enemyType = 4;
                ai1.wave = 1;
                // This is the only branch whose wave entries use RechargeShield rather than
                // StandFight.
                ai1.goal = EnemyDataManger.goalEnum.RechargeShield;
                ai1.instanceId = 0;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);

                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 4;
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.RechargeShield;
                ai1.instanceId = 1;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
            }
        }

        /// <summary>
        /// Sets up the corridor blue soldiers. Unlike addEnemyAIRoomA, it first empties
        /// enemyDMBlueCorridorA and enemyDMSoldiersBlue. Calling it after addEnemyAIRoomA therefore
        /// drops any blue soldiers that method added, and calling it twice keeps only the second
        /// call's managers. Any refId other than CorridorA goes to the else branch instead of
        /// adding nothing.
        /// </summary>
        private void addEnemyAICorridorA(GenericActionGameDisplay.CurrentDisplayManagers currentDM, int refId, int countData1, int countData2, int countData3, CoreSaveData.gameDifficultySetting difficulty)
        {
            currentDM.enemyDM.enemyDMBlueCorridorA.Clear();
            currentDM.enemyDM.enemyDMSoldiersBlue.Clear();
            // Takes the same values as in addEnemyAIRoomA; enemyWaveList is not cleared along with
            // the manager lists, so entries from earlier calls remain.
            addDataValuesForReturn(countData1, countData2, countData3, 100, 101, 102);   
            
            int instanceId = -1;
            EnemyDisplayManagerBlueCorridorA tempDM = new EnemyDisplayManagerBlueCorridorA();

            // Both branches build the same two managers at x 468 and 565 on y 217, with 1000 after
            // masterCollection; they differ only in the wave entries they queue.
            if (refId == EnemyDisplayManager.managerUserId.CorridorA)
            {
                instanceId = getNextExamId();            
                tempDM = new EnemyDisplayManagerBlueCorridorA();
                // This overload ends at myRandom, so no difficulty value is passed for corridor
                // soldiers.
                tempDM.addInstance(0, new Microsoft.Xna.Framework.Vector2(468, 217), 0f, 60, 20, instanceId, 0.30f, 0.16f, 1, masterCollection, 1000, currentDM, myRandom);    
                currentDM.enemyDM.enemyDMBlueCorridorA.Add(tempDM);
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerBlueCorridorA();                    
                tempDM.addInstance(1, new Microsoft.Xna.Framework.Vector2(565, 217), 0f, 60, 20, instanceId, 0.30f, 0.16f, 1, masterCollection, 1000, currentDM, myRandom);
                currentDM.enemyDM.enemyDMBlueCorridorA.Add(tempDM);

                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                // enemyType 2 marks the corridor soldier entries, all StandFight in wave 1.
                ai1.enemyType = 2;   //blue corridorA soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 0;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 2;   //blue corridorA soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 1;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 2;   //blue corridorA soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 2;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);

            }
            else
            {
                // Fallback for any refId other than CorridorA, with managers identical to those in
                // the CorridorA branch.
                instanceId = getNextExamId();            
                tempDM = new EnemyDisplayManagerBlueCorridorA();
                tempDM.addInstance(0, new Microsoft.Xna.Framework.Vector2(468, 217), 0f, 60, 20, instanceId, 0.30f, 0.16f, 1, masterCollection, 1000, currentDM, myRandom);    
                currentDM.enemyDM.enemyDMBlueCorridorA.Add(tempDM);
                instanceId = getNextExamId();
                tempDM = new EnemyDisplayManagerBlueCorridorA();                    
                tempDM.addInstance(1, new Microsoft.Xna.Framework.Vector2(565, 217), 0f, 60, 20, instanceId, 0.30f, 0.16f, 1, masterCollection, 1000, currentDM, myRandom);
                currentDM.enemyDM.enemyDMBlueCorridorA.Add(tempDM);                            

                // Two entries, for indices 0 and 1.
                EnemyWaveAIData ai1 = new EnemyWaveAIData();
                ai1.enemyType = 2;   //blue corridorA soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 0;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
                ai1 = new EnemyWaveAIData();
                ai1.enemyType = 2;   //blue corridorA soldier
                ai1.wave = 1;
                ai1.goal = EnemyDataManger.goalEnum.StandFight;
                ai1.instanceId = 1;
                ai1.moveToPosition = Microsoft.Xna.Framework.Vector2.Zero;
                enemyWaveList.Add(ai1);
            }                                 
        }

        /// <summary>
        /// Registers the corridor soldier clips under ids 100 to 135, then builds a two-step
        /// strategy list. Ids 100, 101 and 102 are the same values both add methods pass to
        /// addDataValuesForReturn. Every clip shares the first and third string arguments; the four
        /// clips up to id 104 pass 0f as the final float, while the effect clips from 130 pass
        /// 0.01f or 0.011f.
        /// </summary>
        private void blueSolidiersACorridorA()
        {
            // Only the aiming and single-shot clips pass true for the second flag; the others pass
            // false.
            addClips("SoliderToAim", "BlueCorridorAiming", "CorridorABlueSoldiers", 100, true, true, false, 0, 13, 0f);
            addClips("SoliderToAim", "BlueCorridorSingleShot", "CorridorABlueSoldiers", 101, true, true, false, 0, 13, 0f);
            addClips("SoliderToAim", "BlueCorridorDizzy", "CorridorABlueSoldiers", 102, true, false, false, 0, 24, 0f);
            addClips("SoliderToAim", "BlueCorridorDeadA", "CorridorABlueSoldiers", 104, true, false, false, 0, 50, 0f);
            addClips("SoliderToAim", "BlueCorridorMuzzleFlash", "CorridorABlueSoldiers", 130, true, false, false, 0, 9, 0.01f);
            // changeOrigin takes the id of the clip registered just before it, so if a clip id is
            // changed, the matching changeOrigin id must change with it; clip 135 gets no offset.
            changeOrigin(130, new Microsoft.Xna.Framework.Vector2(-28f, -18f));
            addClips("SoliderToAim", "BlueCorridorSparksHit", "CorridorABlueSoldiers", 131, true, false, false, 0, 5, 0.01f);
            changeOrigin(131, new Microsoft.Xna.Framework.Vector2(37.2f, 35.8f));
            addClips("SoliderToAim", "BlueCorridorBloodBurstA", "CorridorABlueSoldiers", 134, true, false, false, 0, 6, 0.011f);
            changeOrigin(134, new Microsoft.Xna.Framework.Vector2(23.8f, 17.9f));
            addClips("SoliderToAim", "BlueCorridorBloodSplatterA", "CorridorABlueSoldiers", 135, true, false, false, 0, 19, 0.01f);

            // StartUp is added first and exits to Wait, the entry added second.
            List<EnemyStrategyData> tempStrategy = new List<EnemyStrategyData>();
            EnemyStrategyData tempData = new EnemyStrategyData();

            tempData.strategyType = EnemyStrategyData.strategyTypeEnum.StartUp;        
            tempData.isLoop = false;   
            tempData.exitStrategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            // With this false, StartUp begins only when called, unlike Wait below.
            tempData.isPossibleToStartWithoutBeingCalled = false;            
            tempStrategy.Add(tempData);
            tempData = new EnemyStrategyData();
            // Wait loops and exits to itself; it is marked breakable, can start without being
            // called, and carries the branch list built next.
            tempData.strategyType = EnemyStrategyData.strategyTypeEnum.Wait;       
            tempData.isLoop = true;
            tempData.exitStrategyType = EnemyStrategyData.strategyTypeEnum.Wait;
            tempData.isPossibleToStartWithoutBeingCalled = true;
            tempData.isBreakAble = true;
            EnemyStrategyData.branchTypes tempData2 = new EnemyStrategyData.branchTypes();
            // Two branches go into breakableList in order: Engage with odds 80, then Reposition
            // with odds 100.
            tempData2.odds = 80;
            tempData2.type = EnemyStrategyData.strategyTypeEnum.Engage;
            tempData.breakableList.Add(tempData2);
            tempData2 = new EnemyStrategyData.branchTypes();
            tempData2.odds = 100;
            tempData2.type = EnemyStrategyData.strategyTypeEnum.Reposition;
            tempData.breakableList.Add(tempData2);
            // isWounded 20, isCritical 40 and isHeroRepeating 50 are set only on the Wait entry;
            // isHeroProne and isHeroCover are 0 there.
            tempData.isWounded = 20;
            tempData.isCritical = 40;
            tempData.isHeroRepeating = 50;
            tempData.isHeroProne = 0;
            tempData.isHeroCover = 0;
            tempStrategy.Add(tempData);
        }
    }
}

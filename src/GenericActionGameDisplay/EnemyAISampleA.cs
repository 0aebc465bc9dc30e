/*
 * Runs enemy waves on top of an EnemyDataManger. Each enemyWaveList entry names an enemy by type
 * code and instance id, plus the wave it joins. When no enemy counts as active, the wave counter
 * advances and the entries for the current wave are switched on with their goal and move position.
 * Every switched-on entry then gets its per-frame state update, with hero damage gathered into the
 * out parameter.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using static GenericActionGameDisplay.CurrentDisplayManagers;

namespace GenericActionGameDisplay
{
    public class EnemyAISampleA
    {
        /// <summary>
        /// One scheduled enemy. enemyType is the 1 to 4 type code read by setEnemyInstanceGoal and
        /// changeState, and hasBeenActivated stops a second switch-on while keeping the entry in
        /// the per-frame updates.
        /// </summary>
        public class EnemyWaveAIData
        {
            public int enemyType {
                get { return _enemyType; }
                set { _enemyType = value; }}
            private int _enemyType;

            public int wave {
                get { return _wave; }
                set { _wave = value; }}
            private int _wave;

            public int instanceId
            {
                get { return _instanceId; }
                set { _instanceId = value; }
            }
            private int _instanceId;

            public EnemyDataManger.goalEnum goal {
                get { return _goal; }
                set { _goal = value; }}
            private EnemyDataManger.goalEnum _goal;

            public Vector2 moveToPosition {
                get { return _moveToPosition; }
                set { _moveToPosition = value; }}
            private Vector2 _moveToPosition;
            
            public bool hasBeenActivated = false;
        }
        public bool isActive=false;
        public EnemyDataManger enemyDM = new EnemyDataManger();
        public List<EnemyWaveAIData> enemyWaveList = new List<EnemyWaveAIData>();
        private HeroStatusData heroStatus = new HeroStatusData();
        public Random myRandom = new Random();
        public bool finishedWaves = false;
        private int wave = 0;

        //reset
        public void resetAI()
        {
            wave = 0;
            finishedWaves = false;
        }

        //update Enemy Decisions
        public void updateEnemyActions(SpriteDisplayDataManager spriteDM, GameTime gameTime, HeroStatusData heroStatus,out damageData heroDamage, SoundEffectsManager soundEM)
        {
            heroDamage = new damageData();
            heroDamage.amount = 0; heroDamage.type = damageTypeEnum.NA;
            int activeEnemies = enemyDM.getActiveEnemyCount();
            bool isFinished = true;
            // Example: wave is 2 and no enemy is active, so wave becomes 3. If no entry has wave
            // 3, isFinished stays false and finishedWaves is set after the loop. While any enemy
            // is active the counter holds and isFinished stays true.
            if (activeEnemies == 0)
            {
                wave++;
                isFinished = false;
            }

            foreach (EnemyWaveAIData iterator in enemyWaveList)
            {
                if (iterator.wave == wave & !iterator.hasBeenActivated)
                {
                    isFinished = true;
                    // Passing false means only an instance that is still switched off is matched
                    // and turned on.
                    enemyDM.setEnemyInstanceGoal(iterator.enemyType, iterator.instanceId, false, iterator.goal, iterator.moveToPosition);
                    iterator.hasBeenActivated = true;                    
                }
                if (iterator.hasBeenActivated)
                    enemyDM.changeState(iterator.enemyType, iterator.instanceId, spriteDM, gameTime, heroStatus, heroDamage, soundEM);
            }

            if (!isFinished)
                finishedWaves = true;
        }

    }
}

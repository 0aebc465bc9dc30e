/*
 * Runs one enemy that can stand on an upper or lower level and is updated once per frame.
 * addInstance stores the enemy's position, stats and difficulty-based shot damage, and registers
 * its animation states and hit rectangles on an EnemyDisplayManagerBase. After that,
 * changeStateRobotA is called every frame to choose the next state and pass it to the sprite
 * display. Within a frame, scripted variables and hits queued in pendingDamage are applied first,
 * then the shield recharges, then a priority chain (first frame, shield down, dizzy, move goal,
 * stand-and-fight) picks the state. In the fight branch, a fire timer, checkForFire's pause
 * counter and a random roll against fireAtTargetOdds decide whether the hero is hit. Hits on the
 * enemy drain the shield before health, and short effects run as independent states that are
 * advanced and pruned after the main choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GenericActionGameDisplay.Data;
using GenericActionGameDisplay;

namespace GenericActionGameDisplay
{
    public class EnemyDisplayManagerBlueTwoLevels
    {
        #region Members
        #region public
        /// <summary>
        /// Passed to EDMBase.addBaseData on every frame so the display can tell this enemy apart
        /// from others.
        /// </summary>
        public int instanceId = 0;

        public Vector2 basePosition = Vector2.Zero;
        public float depthOffset = 0f;
        /// <summary>
        /// Draw depth used while alive; once the enemy dies, changeStateRobotA overwrites it with
        /// deadDepthOffset.
        /// </summary>
        public float baseDepthOffset = 0.2f;
        public float deadDepthOffset = 0.16f;

        public bool isOn = false;
        /// <summary>
        /// Cleared by a "Fall" variable or by health reaching zero in addDamage; once false, new
        /// damage is ignored and only the death state is chosen.
        /// </summary>
        public bool isAlive = true; 

        /// <summary>
        /// Absorbs hits first; addDamage carries any amount below zero into health, and
        /// changeStateRobotA regenerates it while it is under 20.
        /// </summary>
        public int shield = 0;
        public int health = 0;

        /// <summary>
        /// Number of consecutive fire checks checkForFire waits for when the hero has changed
        /// action or position; currentPauseCount is the running tally.
        /// </summary>
        public int pauseMax = 3;
        public int currentPauseCount = 0;
        /// <summary>
        /// Set by a head hit while the shield is up; cleared on a later frame once the current
        /// state id is no longer 3.
        /// </summary>
        bool isDizzy = false;

        public int examId = -1;

        public Random myRandom = new Random();

        public EnemyDataManger.goalEnum goal = EnemyDataManger.goalEnum.StandFight;

        public EnemyDisplayManagerBase.positionEnum positionType = EnemyDisplayManagerBase.positionEnum.BG;

        public int startingStateId = 1;

        HeroStatusData.currentAction heroLastAction = HeroStatusData.currentAction.Hiding;
        Vector2 heroLastPosition = new Vector2();

        /// <summary>
        /// Scripted tags checked each frame; the only one acted on here is "Fall", which kills the
        /// enemy outright.
        /// </summary>
        public List<string> variable = new List<string>();

        bool firstTime = true;

        public Vector2 moveToLocation = Vector2.Zero;

        /// <summary>
        /// Damage dealt to the hero by aimed shots; this class only adds to amount, so emptying it
        /// is left to whoever reads it.
        /// </summary>
        public CurrentDisplayManagers.damageData heroDamage = new CurrentDisplayManagers.damageData();
        int pendingCoverDamage = 0;  // for cover state damage to hero
        /// <summary>
        /// Damage per shot this enemy lands on the hero, set by difficulty in addInstance. Inside
        /// addDamage, the parameter of the same name shadows it.
        /// </summary>
        int damage = 50;
        int bigShot = 150;

        /// <summary>
        /// Set when changeStateDetails moves to a next state; the leftover branch of
        /// changeStateRobotA clears it and reapplies nextStateId.
        /// </summary>
        public bool flagForStateChange = false;

        public bool hasBeenShot = false;
        /// <summary>
        /// Hits queued by the caller; changeStateRobotA applies them through addDamage at the start
        /// of the next living frame and then zeroes them.
        /// </summary>
        public int pendingDamage = 0;
        /// <summary>
        /// Where the hero's shot landed; addDamage truncates it to a Point and tests it against the
        /// current state's hit rectangles.
        /// </summary>
        public Vector2 targetPosition = Vector2.Zero;

        // weapons data
        public TimeSpan fireGun = TimeSpan.FromMilliseconds(2000);
        /// <summary>
        /// Fraction of the fireGun interval elapsed since the last fire attempt; a value of 1.0 or
        /// more means a shot may be tried.
        /// </summary>
        private double fireGunProgress;

        /// <summary>
        /// Time needed to regain 50 shield points while the shield is under 20.
        /// </summary>
        TimeSpan shieldRecharge = TimeSpan.FromMilliseconds(6400);
        private double shieldReChargeProgress;

        
        #endregion
        #region private

        public EnemyDisplayManagerBase EDMBase = new EnemyDisplayManagerBase();

        public enum levelPositionType
        {
            upper, lower
        }
        /// <summary>
        /// Chooses the muzzle effect in the fight branch: independent state 35 for lower, 30 for
        /// upper.
        /// </summary>
        levelPositionType levelPosition = levelPositionType.lower;

        #endregion
        #endregion

        #region My methods
        /// <summary>
        /// Must run before the first changeStateRobotA call, because it registers the states that
        /// call relies on.
        /// </summary>
        public void addInstance(int id, Vector2 position, float depth, int shieldHP, int HP, int examineId, float baseDepth, float deadOffset, int startId,
                                DisplayDataMasterCollection masterCollection, int randomStartOffset, CurrentDisplayManagers currentDM, Random random, levelPositionType pType, StoryData.CoreSaveData.gameDifficultySetting difficulty)
        {
            instanceId = id;
            basePosition = position;
            depthOffset = depth;
            shield = shieldHP;
            health = HP;
            examId = examineId;
            baseDepthOffset = baseDepth;
            deadDepthOffset = deadOffset;
            // Set before addStates so the base manager has its collection while states are being
            // registered.
            EDMBase.masterCollection = masterCollection;
            addStates(randomStartOffset);
            myRandom = random;
            startingStateId = startId;
            levelPosition = pType;

            // Any difficulty not matched here keeps the field defaults of 50 and 150, the same
            // values as Normal.
            if (difficulty == StoryData.CoreSaveData.gameDifficultySetting.Easy)
            {
                damage = 50;
                bigShot = 100;
            }
            else if (difficulty == StoryData.CoreSaveData.gameDifficultySetting.Normal)
            {
                damage = 50;
                bigShot = 150;
            }
            else if (difficulty == StoryData.CoreSaveData.gameDifficultySetting.Hard)
            {
                damage = 200;
                bigShot = 400;
            }

        }

        /// <summary>
        /// Read-and-reset, so each cover shot's damage is handed to the caller exactly once; a
        /// second call in the same frame returns 0.
        /// </summary>
        public int getPendingCoverDamage()
        {
            int temp = pendingCoverDamage;
            pendingCoverDamage = 0;
            return temp;
        }


        public void addStates(int randomNumber)
        {
            // New states are added straight into EDMBase.stateData through this alias.
            List<EnemyStateData> tempL = EDMBase.stateData;
            EnemyStateData.targetRectangles rects = new EnemyStateData.targetRectangles();


            // 100 idle, 101 blk, 102 disir, 103 turn to fire, 104 fire gun, 105 hit, 106 dying, 107 dead

            EnemyStateData tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(100, 1, 1, 4, 2, 7, 2, false, 0, 10, true);
            tempL.Add(tempState);


            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(101, 2, 1, 4, 2, 7, 2, false, 0, 10, false);
            tempL.Add(tempState);


            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(102, 3, 1, 4, 2, 7, 2, false, 0, 8, true);
            tempL.Add(tempState);

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(103, 7, 1, 4, 2, 7, 2, false, 0, 10, true);
            tempL.Add(tempState);


            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(104, 4, 5, -1, -1, -1, -1, false, 2, 16, false);
            tempL.Add(tempState);

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(105, 5, 6, -1, -1, -1, -1, false, 17, 40, false);
            tempL.Add(tempState);

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(106, 6, -1, -1, -1, -1, -1, false, 41, 66, false);
            tempL.Add(tempState);

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(107, 8, -1, -1, -1, -1, -1, false, 41, 68, false);
            tempL.Add(tempState);

            // 130 died shield, death hit, vertical, 131 death shield hit horizontal, no nextedStateId
            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(130, 30, -1, -1, -1, -1, -1, false, 14, 23, false);
            tempL.Add(tempState);
            // 135 fire hit vertical
            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(135, 35, -1, -1, -1, -1, -1, false, 14, 23, false);
            tempL.Add(tempState);
            // 131
            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(131, 31, -1, -1, -1, -1, -1, false, 12, 14, false);
            tempL.Add(tempState);

            // cover state

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(110, 10, 11, -1, -1, -1, 1, false, 0, 9, false);
            tempL.Add(tempState);

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(111, 11, 12, -1, -1, -1, -1, false, 10, 22, false);
            tempL.Add(tempState);

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(112, 12, -1, -1, -1, -1, -1, false, 23, 45, false);
            tempL.Add(tempState);

            // move states 120 move, 121 move, 122 stop, 123 turn L, 124 turn R

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(120, 20, 20, 23, 22, -1, 21, false, 0, 13, true);
            tempL.Add(tempState);

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(121, 21, 20, 23, 22, -1, 21, false, 0, 10, false);
            tempL.Add(tempState);

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(122, 22, 20, 23, 22, -1, 21, false, 0, 25, true);
            tempL.Add(tempState);

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(123, 23, -1, -1, -1, -1, -1, false, 0, 30, false);
            tempL.Add(tempState);

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(124, 24, -1, -1, -1, -1, -1, false, 0, 36, false);
            tempL.Add(tempState);

            // 134 death transition

            tempState = new EnemyStateData();
            tempState = EDMBase.addEnemyStateData(134, 34, -1, -1, -1, -1, -1, false, 0, 7, false);
            tempL.Add(tempState);


            // add in the deadly hit rectangles


            EDMBase.addRectangle(100, new Rectangle(21, 21, 10, 9), EnemyStateData.targetRectangles.targetType.Head);
            // Only states 100, 101, 120 and 121 get head and chest rectangles here. A hit while
            // any other state is current finds nothing from this method, and addDamage then takes
            // its default branch.
            EDMBase.addRectangle(100, new Rectangle(17, 31, 15, 21), EnemyStateData.targetRectangles.targetType.Chest);
            

            EDMBase.addRectangle(101, new Rectangle(21, 21, 10, 9), EnemyStateData.targetRectangles.targetType.Head);
            EDMBase.addRectangle(101, new Rectangle(17, 31, 15, 21), EnemyStateData.targetRectangles.targetType.Chest);

            EDMBase.addRectangle(120, new Rectangle(10, 3, 10, 7), EnemyStateData.targetRectangles.targetType.Head);
            EDMBase.addRectangle(120, new Rectangle(8, 11, 15, 22), EnemyStateData.targetRectangles.targetType.Chest);

            EDMBase.addRectangle(121, new Rectangle(10, 3, 10, 7), EnemyStateData.targetRectangles.targetType.Head);
            EDMBase.addRectangle(121, new Rectangle(8, 11, 15, 22), EnemyStateData.targetRectangles.targetType.Chest);

            // Replaces the 2000 ms default with a much shorter interval. For example, randomNumber
            // 150 gives 350 ms between fire checks, so instances given different offsets fire at
            // different moments.
            fireGun = TimeSpan.FromMilliseconds(200 + randomNumber);

        }
        #endregion

         /// <summary>
         /// The order inside this method matters: kills and queued damage are applied before the
         /// state is chosen. The chosen state is then always advanced, given base data and drawn at
         /// the end, whichever branch ran.
         /// </summary>
         public void changeStateRobotA(SpriteDisplayDataManager spriteDM, HeroStatusData heroStatus, GameTime gameTime, SoundEffectsManager soundEM)
         {
            
            // find out if it has a variable

             if(variable.Count > 0 & isAlive)
             {
                 // A "Fall" tag bypasses health and shield entirely and jumps to state 10, so the
                 // living branch below is skipped this frame.
                 foreach (string l in variable)
                 {
                     if (l == "Fall")
                     {
                         soundEM.addSFX("MaleScream", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                         isAlive = false;
                         EDMBase.selectCurrentStateData(10);
                     }
                 }
             }
            // check for damage

             if(pendingDamage > 0 & isAlive)
             {
                 addDamage(pendingDamage, heroStatus, soundEM);
                 pendingDamage = 0;
                 // isDizzy is only set inside addDamage, which is why this check follows it; the
                 // current state is switched to its dizzy state unless already there or none is
                 // defined.
                 if (isDizzy & EDMBase.currentStateData.stateId != EDMBase.currentStateData.dizzyStateId & EDMBase.currentStateData.dizzyStateId != -1)
                 {
                     EDMBase.selectCurrentStateData(EDMBase.currentStateData.dizzyStateId);
                     isDizzy = true;
                 }
             }
            // find out if it moving back into state is needed

            if (isAlive)
            {
                // check of shield reGen
                if (shield < 20)
                {
                    // Elapsed milliseconds are divided by 6400 to get a fraction. At 16 ms per
                    // frame, about 400 frames pass before the shield gains 50.
                    shieldReChargeProgress += gameTime.ElapsedGameTime.Milliseconds / shieldRecharge.TotalMilliseconds;
                    if (shieldReChargeProgress >= 1.0)
                    {
                        // A shield that was fully down forces state 9 and restarts the fire timer,
                        // so the enemy does not shoot the moment it recovers.
                        if (shield <= 0)
                        {
                            EDMBase.selectCurrentStateData(9);
                            fireGunProgress = 0.0;
                        }
                        shieldReChargeProgress = 0.0;
                        shield += 50;
                    }
                    if (shield > 100) shield = 100;
                }

            // The first living frame only selects the starting state; fighting begins on the next
            // frame.
            if (firstTime)
            {
                    EDMBase.selectCurrentStateData(startingStateId);
                    firstTime = false;
            }
            else if (shield <= 0)
            {
                // With no shield, the enemy stays in its state's shield-down variant until
                // regeneration brings the shield back above zero.
                if (EDMBase.currentStateData.stateId != EDMBase.currentStateData.shieldDownStateId & EDMBase.currentStateData.shieldDownStateId != -1)
                    EDMBase.selectCurrentStateData(EDMBase.currentStateData.shieldDownStateId);
            }
            else if (isDizzy)
            {
                // Dizziness lasts until the current state is no longer id 3, then normal behaviour
                // resumes on the next frame.
                if (EDMBase.currentStateData.stateId != 3)
                    isDizzy = false;
            }
            else if (goal == EnemyDataManger.goalEnum.MoveTo)
            {
                if (EDMBase.currentStateData.stateId != 13 & EDMBase.currentStateData.stateId != 14)
                {

                    // For example, base 300 and target 400 give fX of -100, so state 14 is chosen.
                    // Within 50 pixels either way, the goal switches back to StandFight.
                    float fX = basePosition.X - moveToLocation.X;
                    if (fX < -50f)
                        EDMBase.selectCurrentStateData(14);
                    else if (fX > 50f)
                        EDMBase.selectCurrentStateData(13);
                    else
                        goal = EnemyDataManger.goalEnum.StandFight;
                }
            }
            else if (goal == EnemyDataManger.goalEnum.StandFight)
             {

                 // The enemy fires freely unless the hero is in cover. In that case checkForCover
                 // lets about 9 checks in 100 through, and the else-if below handles shooting at a
                 // hero who is covering.
                 if (checkForCover(heroStatus))
                 {

                     // check timer
                     fireGunProgress += gameTime.ElapsedGameTime.Milliseconds / fireGun.TotalMilliseconds;

                     // The timer only resets after an attempt in a state that has a fire shot; in
                     // states without one, it keeps its accumulated value and fires on the first
                     // frame a firing state is current.
                     if (fireGunProgress >= 1.0 & EDMBase.currentStateData.fireShotId != -1)
                     {

                         // do heroic input

                         if (checkForFire(heroStatus.currectActionType, heroStatus.currentPosition))
                         {
                             soundEM.addSFX("LasetBShot", SoundEffectsManager.soundData.soundEffectType.SFX, false);

                             EDMBase.selectCurrentStateData(EDMBase.currentStateData.fireShotId);

                             // add in FX

                             if (levelPosition == levelPositionType.lower)
                                 EDMBase.selectCurrentStateDataIndependent(35, Vector2.Zero, 0.0f, -1);
                             else if (levelPosition == levelPositionType.upper)
                                 EDMBase.selectCurrentStateDataIndependent(30, Vector2.Zero, 0.0f, -1);

                             // This is a hit when the odds beat a roll of 1 to 100. For example,
                             // odds of 40 hit on rolls 1 to 39, a 39% chance; odds of 100 or more
                             // always hit.
                             if (fireAtTargetOdds(heroStatus) > getRandomRange(100))
                             {
                                 heroDamage.amount += damage;
                                 heroDamage.type = CurrentDisplayManagers.damageTypeEnum.Body;
                             }
                             else
                             {
                                 // miss logic
                                 doMissLogic(heroStatus.currentPosition, getRandomRange(100));
                             }

                         }


                         // Reset whether or not checkForFire allowed the shot, so a skipped shot
                         // still costs a full interval.
                         fireGunProgress = 0;


                     }
                 }
                 else if (heroStatus.isCoverForShooting())
                 {
                     // check timer
                     fireGunProgress += gameTime.ElapsedGameTime.Milliseconds / fireGun.TotalMilliseconds;

                     if (fireGunProgress >= 1.0 & EDMBase.currentStateData.fireShotId != -1)
                     {

                         // do heroic input

                         if (checkForFire(heroStatus.currectActionType, heroStatus.currentPosition))
                         {
                             soundEM.addSFX("LasetBShot", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                             
                             EDMBase.selectCurrentStateData(EDMBase.currentStateData.fireShotId);

                             // add in FX

                             if (levelPosition == levelPositionType.lower)
                                 EDMBase.selectCurrentStateDataIndependent(35, Vector2.Zero, 0.0f, -1);
                             else if (levelPosition == levelPositionType.upper)
                                 EDMBase.selectCurrentStateDataIndependent(30, Vector2.Zero, 0.0f, -1);

                                 // Unlike the open branch, there is no odds roll here: every
                                 // allowed shot adds full damage for the caller to collect through
                                 // getPendingCoverDamage.
                                 pendingCoverDamage += damage;

                         }


                         fireGunProgress = 0;


                     }
                 }
             }
             else if (flagForStateChange)
             {
                 // check if we need to regen state
                 flagForStateChange = false;
                 // Reached only when the goal is neither MoveTo nor StandFight. It moves to the
                 // next state once after changeStateDetails has flagged a transition.
                 if (EDMBase.currentStateData.stateId != EDMBase.currentStateData.nextStateId)
                 {
                     EDMBase.selectCurrentStateData(EDMBase.currentStateData.nextStateId);
                 }
             }


            }
            else if (!isAlive)
            {
                // Dead enemies are drawn at the dead depth so that living enemies and effects
                // appear in front of them.
                baseDepthOffset = deadDepthOffset;
                if (EDMBase.currentStateData.stateId != EDMBase.currentStateData.deathStateId & EDMBase.currentStateData.deathStateId != -1)
                {
                    EDMBase.selectCurrentStateData(EDMBase.currentStateData.deathStateId);
                }
            }
             // if there is a dependent object to do the state for.

             if (EDMBase.independentStateData.Count > 0)
             {

                 // first update  dependent states

                 foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride d in EDMBase.independentStateData)
                 {
            
                     // An effect with a positive waitCounter counts down one frame at a time
                     // before it starts animating.
                     if (d.stateData.waitCounter <= 0)
                     {
                         EDMBase.changeStateDetailsIndepent(d, gameTime);
                         EDMBase.setDisplayOverRide(spriteDM, d);
                     }
                     else
                         d.stateData.waitCounter--;
             }

                 // Removals are collected in deleteIndependentStateData and applied after the
                 // loop, because a List must not be changed while foreach is walking it.
                 foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride dOverride in EDMBase.deleteIndependentStateData)
                     EDMBase.independentStateData.Remove(dOverride);

                 EDMBase.deleteIndependentStateData.Clear();

             }

            changeStateDetails(EDMBase.currentStateData, gameTime, soundEM);

            EDMBase.addBaseData(instanceId, basePosition, depthOffset, baseDepthOffset, deadDepthOffset);

            EDMBase.setDisplay(spriteDM, EDMBase.currentStateData);
         }

         /// <summary>
         /// Gives the hero a grace period. Staying in cover allows a shot on every check. Holding
         /// the same action and position allows one on every check, with the counter reset at 2.
         /// After any change in action or position, the counter must reach pauseMax first; with the
         /// default of 3 that gives false, false, true.
         /// </summary>
         private bool checkForFire(HeroStatusData.currentAction currentAction, Vector2 currentPosition)
         {
             bool result = false;

             if (heroLastAction == currentAction & heroLastAction == HeroStatusData.currentAction.Cover)
             {
                 result = true;
             }
             else if (heroLastAction == currentAction & heroLastPosition == currentPosition)
             {
                 currentPauseCount ++;
                 if (currentPauseCount >= 2)
                 {
                     currentPauseCount = 0;
                     result = true;
                 }
                 else
                     result = true;
             }
             else
             {
                 currentPauseCount ++;
                 if (currentPauseCount >= pauseMax)
                 {
                     currentPauseCount = 0;
                     result = true;
                 }
                 else
                     result = false;
             }


             // Recorded on every call, so the next check compares against this one.
             heroLastAction = currentAction;
             heroLastPosition = currentPosition;

             return result;
         }

         /// <summary>
         /// Returns true when the enemy may shoot at an exposed hero. In Cover that happens only on
         /// rolls 1 to 9 of 1 to 100; CoverToAim and DuckToCover always return false; every other
         /// action returns true.
         /// </summary>
         private bool checkForCover(HeroStatusData heroStatus)
         {
             if (heroStatus.currectActionType == HeroStatusData.currentAction.Cover)
             {
                 int temp = getRandomRange(100);
                 if (temp < 10)
                     return true;
                 else
                     return false;
             }
             else if (heroStatus.currectActionType == HeroStatusData.currentAction.CoverToAim)
             {
                 return false;
             }
             else if (heroStatus.currectActionType == HeroStatusData.currentAction.DuckToCover)
             {
                 return false;
             }
             else
                 return true;
         }

         /// <summary>
         /// Places a miss effect near the hero. Within 100 pixels horizontally it uses effect 32 at
         /// y 483, a hero to the right uses 33 at y 520, and otherwise 31 at y 473. Rolls 1 to 49
         /// put it 20 pixels right at depth 0.31; 50 to 100 put it 20 pixels left at depth 0.61.
         /// </summary>
         private void doMissLogic(Vector2 heroPosition, int randomNumber)
         {
             float temp = Math.Abs(heroPosition.X - basePosition.X);
             if (temp < 100f)
             {
                     if (randomNumber < 50)
                         EDMBase.selectCurrentStateDataIndependent(32, new Vector2(heroPosition.X + 20f, 483f), 0.31f, -1);
                     else
                         EDMBase.selectCurrentStateDataIndependent(32, new Vector2(heroPosition.X - 20f, 483f), 0.61f, -1);

                 
             }
             else if (heroPosition.X > basePosition.X)
             {
                     if (randomNumber < 50)
                         EDMBase.selectCurrentStateDataIndependent(33, new Vector2(heroPosition.X + 20f, 520f), 0.31f, -1);
                     else
                         EDMBase.selectCurrentStateDataIndependent(33, new Vector2(heroPosition.X - 20f, 520f), 0.61f, -1);
                 
             }
             else
             {
                     if (randomNumber < 50)
                         EDMBase.selectCurrentStateDataIndependent(31, new Vector2(heroPosition.X + 20f, 473f), 0.31f, -1);
                     else
                         EDMBase.selectCurrentStateDataIndependent(31, new Vector2(heroPosition.X - 20f, 473f), 0.61f, -1);
                 
             }
         }



         /// <summary>
         /// Random.Next(Upper) yields 0 to Upper minus 1, so adding 1 gives 1 to Upper inclusive;
         /// Upper 100 gives 1 to 100.
         /// </summary>
         private int getRandomRange(int Upper)
         {
             return (myRandom.Next(Upper) + 1);
         }

         /// <summary>
         /// Sums an action bonus and a time bonus. For example, a Prone hero with timeLength 5000
         /// scores 50 + 60 = 110 and is always hit. A Moving hero under 1000 scores -20 and is
         /// never hit.
         /// </summary>
         private int fireAtTargetOdds(HeroStatusData heroStatus)
         {
             int temp = 0;
             // action type

             if (heroStatus.currectActionType == HeroStatusData.currentAction.Prone)
                 temp += 50;
             else if (heroStatus.currectActionType == HeroStatusData.currentAction.Aiming)
                 temp += 10;
             else if (heroStatus.currectActionType == HeroStatusData.currentAction.Moving)
                 temp -= 20;
             else if (heroStatus.currectActionType == HeroStatusData.currentAction.Firing)
                 temp += 5;

            if (heroStatus.currectActionType == HeroStatusData.currentAction.Cover)
                temp = temp;

             // test how long he has been trying to hit the enemy

             if (heroStatus.timeLength > (1000d * 6))
                 temp += 80;
             else if (heroStatus.timeLength > (1000d * 4))
                 temp += 60;
             else if (heroStatus.timeLength > (1000d * 2))
                 temp += 40;
             else if (heroStatus.timeLength > 1000d)
                 temp += 20;

             return temp;
         }

         /// <summary>
         /// The parameter damage shadows the field of the same name, so this uses the incoming hit
         /// amount, not the enemy's own shot damage.
         /// </summary>
         private void addDamage(int damage, HeroStatusData heroStatusData, SoundEffectsManager soundEM)
         {
             // was there a shield on
             bool goOn = true;
             bool isShieldOn = false;
             if (shield > 0) isShieldOn = true;
             // Truncates to whole pixels; the first rectangle that contains the point decides the
             // hit location.
             Point tempP = new Point((int)targetPosition.X, (int)targetPosition.Y);
             EnemyStateData.targetRectangles.targetType hitTarget = EnemyStateData.targetRectangles.targetType.NA;

             foreach (EnemyStateData.targetRectangles r in EDMBase.currentStateData.targetHitRectangles)
             {
                 if (r.rect.Contains(tempP))
                 {
                     hitTarget = r.target;
                     break;
                 }
             }

             soundEM.addSFX("MaleGrunt", SoundEffectsManager.soundData.soundEffectType.SFX, false);

             int rndNumber = getRandomRange(100);

             // Picks one of three impact effects at the hero's target position: rolls 1 to 39 give
             // 31, 40 to 74 give 32, and 75 to 100 give 33.
             if (rndNumber < 40) EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.1f, -1);
             else if (rndNumber < 75) EDMBase.selectCurrentStateDataIndependent(32, heroStatusData.targetPosition, 0.1f, -1);
             else EDMBase.selectCurrentStateDataIndependent(33, heroStatusData.targetPosition, 0.1f, -1);

             switch (hitTarget)
             {
                 case EnemyStateData.targetRectangles.targetType.Head:
                     if (shield > 0)
                     {
                         soundEM.addSFX("SoldierHit", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                         // A head hit on a raised shield deals 10%, truncated, so 50 becomes 5; it
                         // also sets isDizzy, which changeStateRobotA acts on right after this
                         // call.
                         shield = shield - (int)(damage * 0.1f);
                         isDizzy = true;
                     }
                     else
                     {
                         soundEM.addSFX("SoldierHit", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                         shield = shield - damage;
                     }
                     break;
                 case EnemyStateData.targetRectangles.targetType.Chest:
                     soundEM.addSFX("SoldierHit", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                     shield = shield - damage;
                     break;
                 default:
                     soundEM.addSFX("SoldierHit", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                     if (shield > 0)
                     {
                         shield = shield - (int)(damage * 0.1f);
                     }
                     else
                     {
                         // An unshielded hit that lands outside any rectangle takes 75%, so 50
                         // becomes 37.
                         shield = shield - (int)(damage * 0.75f);
                     }
                     break;
             }   // end of hit target switch

             // Any shield pushed below zero spills into health. For example, shield 5 hit in the
             // chest for 50 gives -45, so health drops by 45 and the shield resets to 0. A shield
             // landing exactly on 0 leaves health untouched.
             if (shield < 0 & isAlive)
             {
                 // The shield-down sound plays only if the shield was up before this hit.
                 if (isShieldOn)
                 {
                     soundEM.addSFX("SoldierShieldDown", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                 }
                 health = health + shield;
                 shield = 0;
                 if (health <= 0)
                 {
                     isAlive = false;
                     soundEM.addSFX("MaleScream", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                 }

              }
         }

         private void changeStateDetails(EnemyStateData state, GameTime gameTime, SoundEffectsManager soundEM)
         {

             // Only acts when EDMBase.updateState returns true for the current state.
             if (EDMBase.updateState(state, true, gameTime))
             {
                 // if it switches from a move to something else then.

                 // 130 died shield, death hit, vertical, 131 death shield hit horizontal, no nextedStateId 

                 if (state.nextStateId != state.stateId & state.nextStateId != -1)
                 {
                     flagForStateChange = true;
                     if (state.stateId == 5)
                     {
                         // Rolls 51 to 100, half the time, write 8 into this state's nextStateId
                         // before the switch, so that state's next state becomes 8 whenever it is
                         // read afterwards.
                         if (getRandomRange(100) > 50) state.nextStateId = 8;
                     }

                     EDMBase.selectCurrentStateData(state.nextStateId);

                     // state still refers to the state being left, so these sounds mark the end of
                     // states 5 and 11, not the start of the next one.
                     if(state.stateId == 5 | state.stateId == 11)
                     {
                         soundEM.addSFX("Thump", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                         soundEM.addSFX("Splat", SoundEffectsManager.soundData.soundEffectType.SFX, false);

                     }
                 }
                 
             }
         }

    }
}

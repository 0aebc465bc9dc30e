/*
 * Runs one enemy, either a soldier or a robot, for each frame. It keeps the enemy's shield,
 * health, fire timers and goal, chooses animation states on its EnemyDisplayManagerBase, and hands
 * the result to the sprite manager. addInstance must run first, because it builds the state table
 * for the chosen kind and sets shot strength by difficulty. After that, each frame calls
 * changeStateRobot or changeStateSoldier. Both first apply and clear pendingDamage, then pick a
 * state from the goal and the current state, advance the overlay states, advance the main state
 * through changeStateDetails and push the display. Damage to the hero leaves through heroDamage,
 * or, while the hero is in cover, through pendingCoverDamage.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using static StoryData.CoreSaveData;

namespace GenericActionGameDisplay
{
    public class EnemyDisplayManagerLowerLevel
    {

        /// <summary>
        /// Passed to addBaseData, and used by the soldier as the instance key for the overlay
        /// states 15 and 18 that belong to this enemy.
        /// </summary>
        public int instanceId = 0;
        public Vector2 basePosition = Vector2.Zero;
        public float depthOffset = 0.0f;
        /// <summary>
        /// The base and death depth offsets are passed to addBaseData on every update; a dying
        /// soldier raises baseDepthOffset to 0.365 once its death animation is past frame 5.
        /// </summary>
        public float baseDepthOffset = 0.200f;
        public float deadDepthOffset = 0.160f;

        public bool isOn = false;
        public bool isAlive = true;

        /// <summary>
        /// Decimal so that the shield can refill in 0.25 steps while the goal is RechargeShield.
        /// Damage below zero is carried into health, and shield is then reset to 0.
        /// </summary>
        public decimal shield = 0;
        public decimal shieldMax = 0;
        public int health = 0;
        /// <summary>
        /// Set by addDamage on a head hit while the shield is up. It is cleared once the main state
        /// is no longer 3.
        /// </summary>
        bool isDizzy = false;
        public int examId = -1;
        
        public bool isBigShot = false;

        /// <summary>
        /// Replaced in addInstance by the Random passed in, so all rolls after setup come from the
        /// caller's generator.
        /// </summary>
        public Random myRandom = new Random();
        public EnemyDataManger.goalEnum goal = EnemyDataManger.goalEnum.StandFight;
        public bool isRobot = false;

        public EnemyDisplayManagerBase.positionEnum positionType = EnemyDisplayManagerBase.positionEnum.BG;

        /// <summary>
        /// Selected on the first update only, while firstTime is still true.
        /// </summary>
        public int startingStateId = 1;
        public List<string> variable = new List<string>();
        bool firstTime = true;
        /// <summary>
        /// Limits the shield-down recharge sequence to once per enemy.
        /// </summary>
        bool usedShieldAlready = false;

        /// <summary>
        /// Limits the big shot to once per enemy, whether it hits the hero directly or lands on
        /// cover.
        /// </summary>
        bool hasFireBigShot = false;

        public Vector2 moveToLocation = Vector2.Zero;

        public CurrentDisplayManagers.damageData heroDamage = new CurrentDisplayManagers.damageData();
        /// <summary>
        /// The defaults equal the Easy values. Robots keep them, because the difficulty switch in
        /// addInstance only runs for soldiers.
        /// </summary>
        int damage = 75;
        int bigShot = 200;

        /// <summary>
        /// True only during the soldier update in which pendingDamage was applied. It lets the
        /// dodge branch run in place of the normal goal logic.
        /// </summary>
        bool isCurrentlyBeingShot = false;
        int lastHit = 0;
        /// <summary>
        /// Reset to "None" at the start of each soldier update, and holds "GunFlash" only for an
        /// update in which a shot was fired.
        /// </summary>
        public string passVariable = "None";

        /// <summary>
        /// Set by changeStateDetails when a soldier state finishes into a different next state. It
        /// is consumed only in the last branch of changeStateSoldier.
        /// </summary>
        public bool flagForStateChange = false;

        public bool hasBeenShot = false;
        public int pendingDamage = 0;

        public Vector2 targetPosition = Vector2.Zero;
        /// <summary>
        /// fireGunProgress adds elapsed milliseconds divided by this interval, and a shot is
        /// possible once it reaches 1. For example, 16 ms frames against 2000 ms take about 125
        /// frames.
        /// </summary>
        public TimeSpan fireGun = TimeSpan.FromMilliseconds(2000);
        double fireGunProgress = 0;

        /// <summary>
        /// While the shield is below 20, the progress fills over 6400 ms. Each full cycle adds 50
        /// shield, capped at 100.
        /// </summary>
        TimeSpan shieldRecharge = TimeSpan.FromMilliseconds(6400);
        double shieldReChargeProgress = 0;

        /// <summary>
        /// Cover damage queued while the hero is in cover. It is handed out and zeroed by
        /// getPendingCoverDamage.
        /// </summary>
        int pendingCoverDamage = 0;

        /// <summary>
        /// Set when the robot fires at frame 10 of state 2. The next robot update resolves the hit
        /// and clears it.
        /// </summary>
        bool isRobotShotFired = false;
        int firedRobotBlastStateId = -1;

        /// <summary>
        /// Holds the state table, the current main state and the lists of independent overlay
        /// states that every update method drives.
        /// </summary>
        public EnemyDisplayManagerBase EDMBase = new EnemyDisplayManagerBase();

        /// <summary>
        /// Written by addDamage to record whether the shield was above zero before the hit.
        /// addDamageRobot uses a local of the same name instead.
        /// </summary>
        bool isShieldOn = false;

        /// <summary>
        /// Copies position, depth, shield and health, then builds the robot or soldier state table.
        /// For soldiers, deathId becomes the death target of the combat states, and difficulty sets
        /// shot strength, for example Normal gives 125 and a big shot of 400.
        /// </summary>
        public void addInstance(int id, Vector2 position, float depth, int shieldHP, int HP, int examineId,
            float baseDepth, float deadOffset, int startId, 
            GenericActionGameDisplay.Data.DisplayDataMasterCollection masterCollection, int randomStartOffset, 
            CurrentDisplayManagers currentDM, Random random, int deathId, bool isARobot, StoryData.CoreSaveData.gameDifficultySetting difficulty)
        {

            
            instanceId = id;
            basePosition = position;
            depthOffset = depth;

            shield = shieldHP;
            shieldMax = shieldHP;
            health = HP;
            examId = examineId;

            baseDepthOffset = baseDepth;
            deadDepthOffset = deadOffset;
            EDMBase.masterCollection = masterCollection;

            // The robot branch never reads difficulty, randomStartOffset or deathId.
            if (isARobot)
            {
                isRobot = true;
                addStatesRobot();
            }
            else
            {
                isRobot = false;
                addStatesSoldier(randomStartOffset, deathId);
                if (difficulty == StoryData.CoreSaveData.gameDifficultySetting.Easy)
                { damage = 75; bigShot = 200; }
                else if (difficulty == StoryData.CoreSaveData.gameDifficultySetting.Normal)
                { damage = 125; bigShot = 400; }
                else if (difficulty == StoryData.CoreSaveData.gameDifficultySetting.Hard)
                { damage = 200; bigShot = 600; }

            }
            // Assigned after the state table is built, so the addStatesSoldier setup uses none of
            // it.
            myRandom = random;
            // This replaces the interval set inside addStatesSoldier. getRandomRange(1000) returns
            // 1 to 1000, so the first interval is 1501 to 2500 ms.
            fireGun = TimeSpan.FromMilliseconds(1500 + getRandomRange(1000));
            startingStateId = startId;
        }
        /// <summary>
        /// Registers eight robot states. The ids that changeStateRobot selects, such as 2, 3, 5 and
        /// 33, appear here as the second argument. The argument order is set by
        /// EnemyDisplayManagerBase.addEnemyStateData.
        /// </summary>
        public void addStatesRobot()
        {
            List<EnemyStateData> stateData = EDMBase.stateData;

            EnemyStateData.targetRectangles r = new EnemyStateData.targetRectangles();
            EnemyStateData s = new EnemyStateData();

            s = EDMBase.addEnemyStateData(120, 1, -1, 4, -1, -1, 4, false, 0, 10, false);
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(121, 2, 2, 4, -1, -1, 3, false, 0, 10, false);
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(120, 3, 2, 4, -1, -1, 3, false, 11, 14, false);
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(120, 4, -1, -1, -1, -1, -1, false, 15, 29, false);
            stateData.Add(s);

            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(122, 5, 6, -1, -1, -1, -1, false, 0, 1, false); //lasser
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(122, 6, -1, -1, -1, -1, -1, false, 0, 1, false);
            stateData.Add(s);

            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(106, 33, -1, -1, -1, -1, -1, false, 0, 0, false);
            stateData.Add(s);

            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(131, 31, -1, -1, -1, -1, -1, false, 0, 5, false);
            stateData.Add(s);

        }
        /// <summary>
        /// Registers the soldier states and gives several of them the caller's death state id. It
        /// also shortens the display time of move states 13 and 14 and adds head and chest
        /// rectangles for clips 100, 101, 110, 111 and 102.
        /// </summary>
        public void addStatesSoldier(int randomNumber, int death)
        {
            List<EnemyStateData> stateData = EDMBase.stateData;

            EnemyStateData.targetRectangles r = new EnemyStateData.targetRectangles();
            EnemyStateData s = new EnemyStateData();

            s = EDMBase.addEnemyStateData(100, 1, 1, death, 3, 2, 2, false, 0, 13, true);
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(101, 2, 1, death, 3, 2, 2, false, 0, 10, false);
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(102, 3, 1, death, 3, 2, 2, false, 0, 49, false);
            stateData.Add(s);

            
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(104, 4, -1, -1, -1, -1, -1, false, 0, 44, false); //shield
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(105, 5, -1, -1, -1, -1, -1, false, 0, 29, false); //shield turn on
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(106, 6, -1, -1, -1, -1, -1, false, 0, 30, false); //take hit
            stateData.Add(s);

            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(107, 7, -1, -1, -1, -1, -1, false, 0, 40, false); //die
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(108, 8, -1, -1, -1, -1, -1, false, 0, 42, false); //die hit
            stateData.Add(s);

            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(109, 9, -1, 10, -1, -1, -1, false, 0, 19, false); //lasser
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(112, 10, -1, -1, -1, -1, -1, false, 0, 20, false);
            stateData.Add(s);

            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(109, 11, 1, 4, -1, -1, -1, false, 19, 0, false); //lasser
            stateData.Add(s);

            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(113, 13, 1, death, -1, -1, -1, false, 0, 8, false); //move
            stateData.Add(s);
            // The display time is changed right after the state is added, because
            // changeDisplayTime addresses the state by its id 13.
            EDMBase.changeDisplayTime(13, TimeSpan.FromMilliseconds(33));

            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(114, 14, 1, death, -1, -1, -1, false, 8, 0, false); //move
            stateData.Add(s);
            EDMBase.changeDisplayTime(14, TimeSpan.FromMilliseconds(33));
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(115, 15, -1, -1, -1, -1, -1, false, 0, 49, false); //shield recharge
            stateData.Add(s);

            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(116, 16, 1, death, 3, 2, 2, false, 0, 10, false); //take hit
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(117, 17, 1, death, 3, 2, 2, false, 0, 10, false); //take hit
            stateData.Add(s);

            

            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(115, 18, -1, -1, -1, -1, -1, false, 30, 49, false); //shield recharge
            stateData.Add(s);

            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(130, 30, -1, -1, -1, -1, -1, false, 0, 20, false); //hit
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(131, 31, -1, -1, -1, -1, -1, false, 0, 5, false); //impact
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(134, 34, -1, -1, -1, -1, -1, false, 0, 6, false); //shield
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(135, 35, -1, -1, -1, -1, -1, false, 0, 19, false); //shield
            stateData.Add(s);
            s = new EnemyStateData();
            s = EDMBase.addEnemyStateData(136, 36, -1, -1, -1, -1, -1, false, 0, 0, false); //fade
            stateData.Add(s);

            // addDamage tests targetPosition against the current state's rectangles. A point
            // inside none of them is treated as a body hit with no zone and takes the reduced
            // default damage.
            EDMBase.addRectangle(100, new Rectangle(18, 3, 11, 12), EnemyStateData.targetRectangles.targetType.Head);
            EDMBase.addRectangle(100, new Rectangle(18, 15, 13, 16), EnemyStateData.targetRectangles.targetType.Chest);

            EDMBase.addRectangle(101, new Rectangle(18, 3, 11, 12), EnemyStateData.targetRectangles.targetType.Head);
            EDMBase.addRectangle(101, new Rectangle(18, 15, 13, 16), EnemyStateData.targetRectangles.targetType.Chest);

            EDMBase.addRectangle(110, new Rectangle(18, 3, 11, 12), EnemyStateData.targetRectangles.targetType.Head);
            EDMBase.addRectangle(110, new Rectangle(18, 15, 13, 16), EnemyStateData.targetRectangles.targetType.Chest);
            EDMBase.addRectangle(111, new Rectangle(18, 3, 11, 12), EnemyStateData.targetRectangles.targetType.Head);
            EDMBase.addRectangle(111, new Rectangle(18, 15, 13, 16), EnemyStateData.targetRectangles.targetType.Chest);

            EDMBase.addRectangle(102, new Rectangle(19, 21, 11, 11), EnemyStateData.targetRectangles.targetType.Head);
            EDMBase.addRectangle(102, new Rectangle(17, 33, 18, 14), EnemyStateData.targetRectangles.targetType.Chest);

            // Overwritten later in addInstance once the shared Random is available.
            fireGun = TimeSpan.FromMilliseconds(1000 + randomNumber);

        }

        /// <summary>
        /// Splits the field at x = 400. Below it, a left move is allowed when x is above 210; from
        /// 400 up, only when x is above 660. For example, x = 250 gives true, x = 200 gives false
        /// and x = 500 gives false.
        /// </summary>
        public bool canMoveLeft()
        {

            if (basePosition.X < 400f)
            {
                if (basePosition.X > 210f) return true;//100 pix each space -- 300 offset
            }
            else
            {
                if (basePosition.X > 660f) return true;//100 pix each space -- 560 offset
            }
            return false;
        }
        /// <summary>
        /// Any x below 400 may move right. From 400 up, only x strictly between 660 and 850 may.
        /// For example, x = 700 gives true and x = 900 gives false. Each finished right move adds
        /// 17 px and each left move subtracts 15.
        /// </summary>
        public bool canMoveRight()
        {
            if (basePosition.X < 400f)
            {
                if (basePosition.X < 400f) return true;//100 pix each space -- 300 offset
            }
            else
            {
                if (basePosition.X > 660f)
                {
                    if (basePosition.X < 850f) return true;//100 pix each space -- 560 offset
                }
            }
            return false;
        }
        /// <summary>
        /// Read-and-reset, so each queued amount is returned only once. A second call in the same
        /// frame returns 0.
        /// </summary>
        public int getPendingCoverDamage()
        {
            int amount = pendingCoverDamage;
            pendingCoverDamage = 0;
            return amount;
        }
        /// <summary>
        /// Robot update for one frame: apply hits, resolve last frame's shot, run the attack cycle
        /// or death, step the overlays, then step and display the main state.
        /// </summary>
        public void changeStateRobot(SpriteDisplayDataManager spriteDM, HeroStatusData heroStatus,
            GameTime gameTime,SoundEffectsManager soundEM)
        {
            

            // Damage is applied before any decision, so a killing hit switches to the death branch
            // in the same update.
            if (pendingDamage > 0)
            {
                addDamageRobot(pendingDamage,heroStatus);
                pendingDamage = 0;
            }

            // A shot fired last update lands only if the hero is still between x 500 and 650. The
            // amount is added to heroDamage rather than assigned, and the sound plays whether or
            // not it hits.
            if (isRobotShotFired)
            {
                isRobotShotFired = false;
                if (heroStatus.currentPosition.X >= 500f && heroStatus.currentPosition.X <= 650f)
                {
                    //attack, slider between 500-650
                    heroDamage.amount += damage;
                    heroDamage.type = CurrentDisplayManagers.damageTypeEnum.Body;
                }
                soundEM.addSFX("ShieldPowerUp", SoundEffectsManager.soundData.soundEffectType.SFX, false);
            }

            if (isAlive)
            {               
                // The first update only selects the start state; the attack cycle begins on the
                // next one.
                if (firstTime)
                {
                    EDMBase.selectCurrentStateData(startingStateId);
                    firstTime = false;
                }
                else
                {
                    if (goal == EnemyDataManger.goalEnum.StandFight)
                    {
                        if (EDMBase.currentStateData.stateId == 1)
                        {
                            // Frame 10 of idle state 1 starts the charge, state 2, only while the
                            // hero stands inside the attack band.
                            if (EDMBase.currentStateData.currentFrame == 10)
                            {
                                //if standing and in range start attack... make laser sound
                                if (heroStatus.currentPosition.X >= 500f && heroStatus.currentPosition.X <= 650f)
                                {
                                    EDMBase.selectCurrentStateData(2);
                                    soundEM.addSFX("ShieldPowerUp", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                }
                            }
                        }
                        else if (EDMBase.currentStateData.stateId == 2)
                        {
                            //at the right time fire shot... check fire gun and change to attack rate
                            if (EDMBase.currentStateData.currentFrame == 10)
                            {
                                // At frame 10 of the charge the hero's position is checked again.
                                // If they have left the band, the robot stays in state 2 and no
                                // shot is fired.
                                if (heroStatus.currentPosition.X >= 500f && heroStatus.currentPosition.X <= 650f)
                                {
                                    fireGunProgress = 0;
                                    soundEM.addSFX("LasetBShot", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                    EDMBase.selectCurrentStateData(3);
                                    EDMBase.selectCurrentStateDataIndependent(5, new Vector2(0, 0), 0.01f, -1);
                                    isRobotShotFired = true;
                                }
                            }
                        }
                    }
                }
            }
            else if (!isAlive)
            {
                // The check against the current state id makes the death switch, overlay 32 and
                // explosion sound happen once, not on every update. States with no death state
                // (-1) never switch.
                if (!(EDMBase.currentStateData.stateId == EDMBase.currentStateData.deathStateId) && !(EDMBase.currentStateData.deathStateId == -1))
                {
                    EDMBase.selectCurrentStateData(EDMBase.currentStateData.deathStateId);
                    EDMBase.selectCurrentStateDataIndependent(32, new Vector2(506, 216.50f), 0.1f, -1);
                    soundEM.addSFX("ExplosionRobot", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                }             

            }
            // Each overlay with a positive waitCounter loses one per update before it animates.
            // Overlays that finished are gathered by the base into the delete list.
            if (EDMBase.independentStateData.Count > 0)
            {
                foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride o in EDMBase.independentStateData)
                {
                    if (o.stateData.waitCounter <= 0)
                    {
                        EDMBase.changeStateDetailsIndepent(o, gameTime);
                        EDMBase.setDisplayOverRide(spriteDM, o);
                    }
                    else o.stateData.waitCounter -= 1;
                }
                //flag for deletion since list itterated through is updating
                foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride o in EDMBase.deleteIndependentStateData)
                {
                    // For the robot, a finished overlay that names a next state starts that state
                    // as a new overlay, keeping its position, depth and instance id.
                    if (!(o.stateData.nextStateId == -1)) EDMBase.selectCurrentStateDataIndependent(o.stateData.nextStateId, o.overRidePosition, o.depthOffset, o.instandId);
                    EDMBase.independentStateData.Remove(o);
                }
                EDMBase.deleteIndependentStateData.Clear();
            }

            // Runs after the decision logic so that it steps whichever state was chosen in this
            // update. Base data must be added before setDisplay pushes the frame.
            changeStateDetails(EDMBase.currentStateData, gameTime, heroStatus);
            EDMBase.addBaseData(instanceId, basePosition, depthOffset, baseDepthOffset, deadDepthOffset);
            EDMBase.setDisplay(spriteDM, EDMBase.currentStateData);

        }
        /// <summary>
        /// Soldier update for one frame. After damage and shield recharge, only the first matching
        /// branch of the chain runs: first update, being shot, shield down, recharge goal, dizzy,
        /// MoveTo, StandFight, then a pending state change.
        /// </summary>
        public void changeStateSoldier(SpriteDisplayDataManager spriteDM, HeroStatusData heroStatus,
            GameTime gameTime, SoundEffectsManager soundEM)
        {

            passVariable = "None";
            if (variable.Count > 0 && isAlive)
            {
            }

            // Reset every update, so the dodge branch reacts only to hits applied in this update.
            isCurrentlyBeingShot = false;
            if (pendingDamage > 0)
            {
                isCurrentlyBeingShot = true;
                addDamage(pendingDamage, heroStatus, soundEM);
                pendingDamage = 0;
                // addDamage sets isDizzy on a head hit with the shield up. The soldier is then
                // moved into the current state's dizzy state unless it is already there or has
                // none (-1).
                if (isDizzy && !(EDMBase.currentStateData.stateId == EDMBase.currentStateData.dizzyStateId) && !(EDMBase.currentStateData.dizzyStateId == -1))
                {
                    EDMBase.selectCurrentStateData(EDMBase.currentStateData.dizzyStateId);
                    isDizzy = true;
                }
            }
            if (isAlive)
            {
                // Recharge runs whatever the branch. When a cycle completes with the shield fully
                // down, state 9 is selected and the fire timer is restarted. For example, shield 0
                // becomes 50, and any total above 100 is clipped to 100.
                if (shield < 20)
                {
                    shieldReChargeProgress += gameTime.ElapsedGameTime.Milliseconds / shieldRecharge.TotalMilliseconds;
                    if (shieldReChargeProgress >= 1)
                    {
                        if (shield <= 0)
                        {
                            EDMBase.selectCurrentStateData(9);
                            fireGunProgress = 0;
                        }
                        shieldReChargeProgress = 0;
                        shield += 50;
                    }
                    if (shield > 100) shield = 100;
                }
                if (firstTime)
                {
                    EDMBase.selectCurrentStateData(startingStateId);                                     
                    // A soldier that starts with the RechargeShield goal gets overlay 18 tied to
                    // its own instance id.
                    if (goal == EnemyDataManger.goalEnum.RechargeShield) EDMBase.selectCurrentStateDataIndependent(18, Vector2.Zero, 0, instanceId);
                    firstTime = false;
                }
                else if (isCurrentlyBeingShot)
                {
                    // isGreaterAmountRandom100(80) is true for rolls 81 to 100, so an idle soldier
                    // that is hit sidesteps left about 20% of the time, if canMoveLeft allows it.
                    if (EDMBase.currentStateData.stateId == 1 && isGreaterAmountRandom100(80) && canMoveLeft())
                    {
                        EDMBase.selectCurrentStateData(13);
                    }
                }
                else if (shield <= 0)
                {
                    // Skipped when the current state is already its shield-down state or has none.
                    // Otherwise, from idle, a roll above 70 (30%) starts the recharge once per
                    // enemy.
                    if (!(EDMBase.currentStateData.stateId == EDMBase.currentStateData.shieldDownStateId) && !(EDMBase.currentStateData.shieldDownStateId == -1))
                    {
                        if (EDMBase.currentStateData.stateId == 1 && isGreaterAmountRandom100(70) && !usedShieldAlready)
                        {
                            EDMBase.selectCurrentStateDataIndependent(15, Vector2.Zero, 0, instanceId);
                            EDMBase.selectCurrentStateData(9);
                            usedShieldAlready = true;
                            soundEM.addSFX("electricity-energy-burst-2", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            goal = EnemyDataManger.goalEnum.RechargeShield;
                            // The extra 10 shield lifts the soldier out of the shield <= 0 branch.
                            // The next update then reaches the RechargeShield branch.
                            shield += 10;
                        }
                    }
                }
                else if (goal == EnemyDataManger.goalEnum.RechargeShield)
                {
                    // Recharge ends either when overlay 15 of this instance passes frame 35 or
                    // when the shield reaches shieldMax. Both paths select state 11 and arm the
                    // big shot. At 0.25 per update, going from 10 to a shieldMax of 100 takes 360
                    // updates.
                    if (EDMBase.getCurrentFrameIndependent(15, instanceId) > 35)
                    {
                        EDMBase.selectCurrentStateData(11);
                        isBigShot = true;
                        goal = EnemyDataManger.goalEnum.StandFight;
                    }
                    if (shield < shieldMax) shield += 0.25m;
                    else
                    {
                        shield = shieldMax;
                        EDMBase.selectCurrentStateData(11);
                        isBigShot = true;
                        goal = EnemyDataManger.goalEnum.StandFight;
                    }
                }
                else if (isDizzy)
                {
                    // Dizzy lasts only as long as the soldier stays in state 3.
                    if (!(EDMBase.currentStateData.stateId == 3)) isDizzy = false;
                }
                else if (goal == EnemyDataManger.goalEnum.MoveTo)
                {
                    // The move states 13 and 14 finish by themselves through changeStateDetails.
                    // Once neither is current, the soldier goes back to idle and to StandFight.
                    if (!(EDMBase.currentStateData.stateId == 13) && !(EDMBase.currentStateData.stateId == 14))
                    {
                        EDMBase.selectCurrentStateData(1);
                        goal = EnemyDataManger.goalEnum.StandFight;
                    }
                }
                else if (goal == EnemyDataManger.goalEnum.StandFight)
                {                 
                    // A shot needs the timer full, a current state with a fire state (fireShotId
                    // not -1) and the hero out of cover.
                    fireGunProgress += gameTime.ElapsedGameTime.Milliseconds / fireGun.TotalMilliseconds;
                    if (fireGunProgress >= 1 && !(EDMBase.currentStateData.fireShotId == -1) && !(heroStatus.currectActionType == HeroStatusData.currentAction.Cover))
                    {
                        passVariable = "GunFlash";
                        soundEM.addSFX("LasetBShot", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        fireGunProgress = 0;
                        fireGunClip();
                        // A hit needs the odds to beat a roll of 1 to 100. For example, a hero who
                        // is prone and exposed for 3000 ms gives 50 + 40 = 90, which hits on rolls
                        // 1 to 89. A moving hero exposed for 500 ms gives -20 and is never hit.
                        if (fireAtTargetOdds(heroStatus) > getRandomRange(100))
                        {
                            // The armed big shot replaces normal damage once, plays overlay 36,
                            // and then disarms.
                            if (isBigShot && !hasFireBigShot)
                            {
                                EDMBase.selectCurrentStateDataIndependent(36, Vector2.Zero, 0, -1);
                                heroDamage.amount = bigShot;
                                hasFireBigShot = true;
                                isBigShot = false;
                            }
                            else heroDamage.amount = damage;
                            heroDamage.type = CurrentDisplayManagers.damageTypeEnum.Body;
                        }
                        else
                        {
                            // Receives a roll of 1 to 100, so the miss effect lands 20 px to the
                            // right on 49 of 100 rolls.
                            doMissLogic(heroStatus.currentPosition, getRandomRange(100));
                        }
                        // After more than 6000 ms of hero exposure the soldier fires every 500 ms.
                        // Otherwise the next interval is 1001 to 1800 ms.
                        if (heroStatus.timeLength > 6000) fireGun = TimeSpan.FromMilliseconds(500);
                        else fireGun = TimeSpan.FromMilliseconds(1000 + getRandomRange(800));
                    }
                    else if (heroStatus.currectActionType == HeroStatusData.currentAction.Cover)
                    {
                        // While the hero is in cover, a full timer fires on rolls of 21 to 100
                        // (80%), but only if the hero has a cover id. The damage is queued for the
                        // cover, not sent to the hero.
                        int z = getRandomRange(100);
                        if (fireGunProgress >= 1 && !(EDMBase.currentStateData.fireShotId == -1) && z > 20 && !(heroStatus.coverId == -1))
                        {
                            passVariable = "GunFlash";
                            soundEM.addSFX("LasetBShot", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            fireGunProgress = 0;
                            fireGunClip();
                            if (isBigShot && !hasFireBigShot)
                            {
                                soundEM.addSFX("LasetBShot", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                EDMBase.selectCurrentStateDataIndependent(36, Vector2.Zero, 0, -1);
                                pendingCoverDamage += bigShot;
                                hasFireBigShot = true;
                            }
                            else pendingCoverDamage += damage;
                        }
                        else if (!(EDMBase.currentStateData.stateId == 13) && !(EDMBase.currentStateData.stateId == 14))
                        {
                            //do a random move that has 3% chance of happening
                            if (getRandomRange(100) > 97) doRandomMove();
                        }
                    }
                    else if (EDMBase.currentStateData.stateId == 9)
                    {
                        EDMBase.selectCurrentStateData(11);
                    }
                }
                else if (flagForStateChange == true)
                {
                    flagForStateChange = false;
                    if (!(EDMBase.currentStateData.stateId == EDMBase.currentStateData.nextStateId)) EDMBase.selectCurrentStateData(EDMBase.currentStateData.nextStateId);
                }
            }
            else if (!isAlive)
            {
                // Switches to the death state once. The id check keeps the switch from repeating,
                // and a state with no death state (-1) stays as it is.
                if (!(EDMBase.currentStateData.stateId == EDMBase.currentStateData.deathStateId) && !(EDMBase.currentStateData.deathStateId == -1))
                {
                    EDMBase.selectCurrentStateData(EDMBase.currentStateData.deathStateId);
                }
                else if (EDMBase.currentStateData.stateId == 7 || EDMBase.currentStateData.stateId == 8)
                {
                    //goal is to change the basedepthOffset back to combat      
                    if (EDMBase.currentStateData.currentFrame > 5)
                    {
                        baseDepthOffset = 0.365f;
                    }

                }

            }
            // The same overlay step as the robot's, except that finished soldier overlays are
            // removed without starting their next state.
            if (EDMBase.independentStateData.Count > 0)
            {
                foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride o in EDMBase.independentStateData)
                {
                    if (o.stateData.waitCounter <= 0)
                    {
                        EDMBase.changeStateDetailsIndepent(o, gameTime);
                        EDMBase.setDisplayOverRide(spriteDM, o);
                    }
                    else o.stateData.waitCounter -= 1;
                }
                foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride o in EDMBase.deleteIndependentStateData)
                    EDMBase.independentStateData.Remove(o);
                EDMBase.deleteIndependentStateData.Clear();
            }
           
            // Steps the main state after the decisions, then adds base data and pushes the
            // display, in the same order as the robot update.
            changeStateDetails(EDMBase.currentStateData, gameTime, heroStatus);
            EDMBase.addBaseData(instanceId, basePosition, depthOffset, baseDepthOffset, deadDepthOffset);
            EDMBase.setDisplay(spriteDM, EDMBase.currentStateData);
            
        }
        /// <summary>
        /// Soldier only. Plays overlay 30 and switches the main state to a firing state: clip 110
        /// goes to 16, clip 111 goes to 17, and any other clip goes to the current state's
        /// fireShotId, which both callers have already checked is not -1.
        /// </summary>
        void fireGunClip()
        {
            if (!isRobot)
            {
                if (EDMBase.currentStateData.clipId == 110)
                {
                    EDMBase.selectCurrentStateDataIndependent(30, Vector2.Zero, 0, -1);
                    EDMBase.selectCurrentStateData(16);
                }
                else if (EDMBase.currentStateData.clipId == 111)
                {
                    EDMBase.selectCurrentStateDataIndependent(30, Vector2.Zero, 0, -1);
                    EDMBase.selectCurrentStateData(17);
                }
                else
                {
                    EDMBase.selectCurrentStateDataIndependent(30, Vector2.Zero, 0, -1);
                    EDMBase.selectCurrentStateData(EDMBase.currentStateData.fireShotId);
                }
            }
        }
        /// <summary>
        /// A roll above 50 (50 of 100) picks left and anything else picks right. If the chosen side
        /// is blocked, there is no move and the other side is not tried. A move sets goal to
        /// MoveTo, so the MoveTo branch brings the soldier back to idle.
        /// </summary>
        void doRandomMove()
        {
            if (!isRobot)
            {
                bool goRight = false;
                bool goLeft = false;

                if (getRandomRange(100) > 50)
                {
                    if (canMoveLeft()) goLeft = true;
                }
                else
                {
                    if (canMoveRight()) goRight = true;
                }

                if (goLeft)
                {
                    //move left
                    EDMBase.selectCurrentStateData(13);
                    goal = EnemyDataManger.goalEnum.MoveTo;
                }
                else if (goRight)
                {
                    EDMBase.selectCurrentStateData(14);
                    goal = EnemyDataManger.goalEnum.MoveTo;

                }
            }
        }
        /// <summary>
        /// Chooses the miss effect from where the hero stands relative to the enemy. Within 100 px
        /// horizontally it uses state 32, with the hero to the right state 33, and otherwise state
        /// 31, each at its own fixed height.
        /// </summary>
        void doMissLogic(Vector2 heroPosition, int randomNumber)
        {
            float x = Math.Abs(heroPosition.X - basePosition.X);
            if (x < 100f)
            {
                // A roll under 50 puts the effect 20 px right of the hero at depth 0.31; otherwise
                // it goes 20 px left at depth 0.61.
                if (randomNumber < 50)
                    EDMBase.selectCurrentStateDataIndependent(32, new Vector2(heroPosition.X + 20f, 483f), 0.31f, -1);
                else EDMBase.selectCurrentStateDataIndependent(32, new Vector2(heroPosition.X - 20f, 483f), 0.61f, -1);
            }
            else if (heroPosition.X > basePosition.X)
            {
                if (randomNumber < 50)
                    EDMBase.selectCurrentStateDataIndependent(33, new Vector2(heroPosition.X + 20f, 520f), 0.31f, -1);
                else EDMBase.selectCurrentStateDataIndependent(33, new Vector2(heroPosition.X - 20f, 520f), 0.61f, -1);
            }
            else
            {
                if (randomNumber < 50)
                    EDMBase.selectCurrentStateDataIndependent(31, new Vector2(heroPosition.X + 20f, 473f), 0.31f, -1);
                else EDMBase.selectCurrentStateDataIndependent(31, new Vector2(heroPosition.X - 20f, 473f), 0.61f, -1);
            }

        }

        /// <summary>
        /// Random.Next(Upper) returns 0 to Upper - 1, so the result is 1 to Upper. Upper of 0 gives
        /// 1, and a negative Upper makes Next throw ArgumentOutOfRangeException.
        /// </summary>
        public int getRandomRange(int Upper)
        {
            return myRandom.Next(Upper) + 1;
        }
        /// <summary>
        /// Sums a bonus for the hero's action with a bonus for how long the hero has been exposed,
        /// so the odds range from -20 to 130. Cover and any other action add nothing for the action
        /// part. For example, aiming at 4500 ms gives 10 + 60 = 70.
        /// </summary>
        int fireAtTargetOdds(HeroStatusData heroStatus)
        {
            int odds = 0;
            if (heroStatus.currectActionType == HeroStatusData.currentAction.Prone) odds += 50;
            else if (heroStatus.currectActionType == HeroStatusData.currentAction.Aiming) odds += 10;
            else if (heroStatus.currectActionType == HeroStatusData.currentAction.Moving) odds -= 20;
            else if (heroStatus.currectActionType == HeroStatusData.currentAction.Firing) odds += 5;

            if (heroStatus.timeLength > 6000)
            {
                odds += 80;
            }
            else if (heroStatus.timeLength > 4000) odds += 60;
            else if (heroStatus.timeLength > 2000) odds += 40;
            else if (heroStatus.timeLength > 1000) odds += 20;
           
            return odds;
        }

        /// <summary>
        /// Robot damage. The impact overlay 31 plays on every hit. A shield above zero takes half
        /// the damage, and any amount below zero passes into health.
        /// </summary>
        void addDamageRobot(int damage, HeroStatusData heroStatusData)
        {
            bool hitShield = true;
            bool isShieldOn = false;
            if (shield > 0)
                isShieldOn = true;
            Point val = new Point((int)targetPosition.X, (int)targetPosition.Y);
            EnemyStateData.targetRectangles.targetType target = EnemyStateData.targetRectangles.targetType.NA;

            foreach (EnemyStateData.targetRectangles r in EDMBase.currentStateData.targetHitRectangles)
            {
                if (r.rect.Contains(val))
                {
                    target = r.target;
                    break;
                }
            }
            // All three roll ranges select the same impact overlay 31, so the roll only consumes a
            // number from myRandom.
            int robotChoice = getRandomRange(100);
            if (robotChoice < 40)
                      EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.100f, -1);//impact
                  else if (robotChoice < 75)
                      EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.100f, -1);//impact
                  else
                      EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.100f, -1);//impact

            if (shield > 0)
            {
                EDMBase.selectCurrentStateDataIndependent(34, new Vector2(539f, 231f), 0.10f, -1);//SPARK            
                // The cast truncates, so 75 damage removes 37 shield. For example, shield 30 with
                // 100 damage leaves -20, and 20 then comes off health.
                shield -= (int)(damage * 0.5f);
            }
            else
            {
                // With no shield, the full damage goes into the shield value and is then carried
                // into health below.
                shield -= damage;
            }
            if (shield < 0 && isAlive)
            {
                if (isShieldOn)
                {

                }
                // Convert.ToInt32 on the negative decimal moves the overflow into health. For
                // example, health 100 with shield -100 becomes 0, which marks the robot dead.
                health += Convert.ToInt32(shield);
                shield = 0;

                if (health <= 0)
                {
                    isAlive = false;
                }
            }
        }
        /// <summary>
        /// Soldier damage from the player. The damage parameter hides the field of the same name,
        /// so the soldier's own shot strength plays no part here. The zone under targetPosition
        /// decides how much of the hit the shield takes.
        /// </summary>
        void addDamage(int damage, HeroStatusData heroStatusData, SoundEffectsManager soundEM)
        {

            isShieldOn = false;
            if (shield > 0) isShieldOn = true;

            Point val = new Point((int)targetPosition.X, (int)targetPosition.Y);
            EnemyStateData.targetRectangles.targetType target = EnemyStateData.targetRectangles.targetType.NA;
            foreach (EnemyStateData.targetRectangles r in EDMBase.currentStateData.targetHitRectangles)
            {
                if (r.rect.Contains(val))
                {
                    target = r.target;
                    break;
                }
            }
            // The impact overlay comes from a roll: 1 to 39 gives 31, 40 to 74 gives 32, and 75 to
            // 100 gives 33.
            int hitRandom = getRandomRange(100);
            if (hitRandom < 40)
                EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.100f, -1);//impact
            else if (hitRandom < 75)
                EDMBase.selectCurrentStateDataIndependent(32, heroStatusData.targetPosition, 0.100f, -1);//impact
            else
                EDMBase.selectCurrentStateDataIndependent(33, heroStatusData.targetPosition, 0.100f, -1);//impact
            
            // Counts down and never goes below 0.
            lastHit--;
            if (lastHit <= 0)
            {
                lastHit = 0;
            }
            switch (target)
            {
                // A head hit with the shield up costs only 10% and makes the soldier dizzy. For
                // example, 75 damage truncates to 7. With the shield down, the full damage applies
                // and two overlays play.
                case EnemyStateData.targetRectangles.targetType.Head:
                    //dizzy -- hit head sound and dizzy state
                    soundEM.addSFX("SoldierHit", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                    if (shield > 0)
                    {
                        EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.01f, -1);//impact
                        shield -= (int)(damage * 0.1f);
                        isDizzy = true;
                    }
                    else
                    {
                        soundEM.addSFX("MaleGrunt", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        EDMBase.selectCurrentStateDataIndependent(34, heroStatusData.targetPosition, 0.01f, -1);
                        EDMBase.selectCurrentStateDataIndependent(34, heroStatusData.targetPosition, 0.1f, -1);
                        shield -= damage;
                    }
                    break;
                // A chest hit takes full damage from the shield, with the grunt and overlay only
                // when that drives the shield below zero.
                case EnemyStateData.targetRectangles.targetType.Chest:
                    ///hit shields first
                    shield -= damage;
                    if (shield < 0)
                    {
                        EDMBase.selectCurrentStateDataIndependent(34, heroStatusData.targetPosition, 0.1f, 1);//shield
                        soundEM.addSFX("MaleGrunt", SoundEffectsManager.soundData.soundEffectType.SFX, false);

                    }
                    break;
                // No zone was hit: the shield takes 10% while up, otherwise 75%. For example, 100
                // damage on a shield at 0 gives -75, which then comes off health.
                default:
                    if (shield > 0)
                    {
                        shield -= (int)(damage * 0.1f);
                        
                    }
                    else
                    {
                        shield -= (int)(damage * 0.75f);
                    }
                    break;
            }

            // Overflow below zero moves into health and the shield resets to 0. For example,
            // shield 5 hit in the chest for 75 gives -70, so health drops by 70. The scream plays
            // once, because isAlive is checked first.
            if (shield < 0 && isAlive)
            {
                if (isShieldOn)
                {

                }
                health += Convert.ToInt32(shield);
                shield = 0;

                if (health <= 0)
                {
                    isAlive = false;
                    soundEM.addSFX("MaleScream", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                }
            }

        }

        /// <summary>
        /// True when a roll of 1 to 100 exceeds amount, so the chance is (100 - amount)%. For
        /// example, 70 gives 30%.
        /// </summary>
        bool isGreaterAmountRandom100(int amount)
        {
            int x = getRandomRange(100);
            if (x > amount) return true;
            else return false;
        }

        /// <summary>
        /// Advances the given state through updateState. When it reports a step and the state names
        /// a different next state, the next state is selected.
        /// </summary>
        void changeStateDetails(EnemyStateData state, GameTime gameTime, HeroStatusData heroStatus)
        {
            //check if state to be updated and do so
            if (EDMBase.updateState(state, true, gameTime))
            {
                //check if a flag is required and then add it   
                if (!(state.nextStateId == state.stateId) && !(state.nextStateId == -1) && !isRobot)
                {
                    flagForStateChange = true;
                    // The roll picks 51 to 100 half the time. It writes the next state 8 into the
                    // shared state 5 data, so the change stays for later passes through state 5.
                    if (state.stateId == 5)
                    {
                        if (getRandomRange(100) > 50) state.nextStateId = 8;
                    }
                    else if (state.stateId == 13)
                    {
                        // The position changes only when a move state hands over to its next
                        // state: 15 px left for state 13, 17 px right for state 14.
                        basePosition.X -= 15;
                    }
                    else if (state.stateId == 14)
                    {
                        basePosition.X += 17;
                    }

                    // The next state is selected right away as well as being flagged, so the flag
                    // branch in changeStateSoldier usually finds the state already switched.
                    EDMBase.selectCurrentStateData(state.nextStateId);

                }
                else if (isRobot)
                {
                    if (!(state.nextStateId == state.stateId) && !(state.nextStateId == -1))
                    {
                        EDMBase.selectCurrentStateData(state.nextStateId);
                    }
                }
                
            }
            

            //make sure right idle state

            if (state.stateId == 1 && !isRobot)
            {
                
                // Tests the state passed in, not the one just selected, so this applies when the
                // update began in soldier idle state 1.
                state.clipId = 100;                
            }
            
        }
    }
}

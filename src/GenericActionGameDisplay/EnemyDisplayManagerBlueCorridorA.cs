/*
 * Drives one enemy sprite through its animation states each frame, deciding when it walks, fires
 * at the hero, takes hits, recharges its shield and dies. addInstance seeds the instance fields
 * and registers the enemy's state records and hit rectangles with its EnemyDisplayManagerBase;
 * changeStateRobotA is then called once per update. Each update applies queued damage through
 * addDamage and picks the next state from a priority chain. It then advances overlay effects and
 * hands position and the current state to the base for drawing. Shot results are left in public
 * fields (heroDamage, passVariable) rather than returned.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using GenericActionGameDisplay.Data;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace GenericActionGameDisplay
{
    /// <summary>
    /// Shield takes damage first and health loses only the overflow below zero. Timers are kept as
    /// fractional progress toward a TimeSpan rather than as counted frames.
    /// </summary>
    public class EnemyDisplayManagerBlueCorridorA
    {
        /// <summary>
        /// Hit damage sent to the hero on a normal shot. Inside addDamage the parameter of the same
        /// name hides this constant.
        /// </summary>
        private const int damage = 50;
        /// <summary>
        /// Hit damage used instead when fireAtTargetOdds set isBigShot, that is when the hero's
        /// timeLength exceeds 6000.
        /// </summary>
        private const int bigShot = 150;
        /// <summary>
        /// Order matters here: addStates runs before myRandom is replaced, and the fire interval it
        /// sets is overwritten. The interval actually used is 1500 plus getRandomRange(1000),
        /// between 1501 and 2500 ms.
        /// </summary>
        public void addInstance(int id, Vector2 position, float depth, int shieldHP, int HP, int examineId, float baseDepth, float deadOffset, int startId, DisplayDataMasterCollection masterCollection, int randomStartOffset, CurrentDisplayManagers currentDM, Random random)
        {
            this.instanceId = id;
            this.basePosition = position;
            this.depthOffset = depth;
            this.shield = shieldHP;
            this.health = HP;
            this.examId = examineId;
            this.baseDepthOffset = baseDepth;
            this.deadDepthOffset = deadOffset;
            EDMBase.masterCollection = masterCollection;
            this.addStates(randomStartOffset);
            // myRandom must be assigned before the next line, because getRandomRange draws from
            // it.
            this.myRandom = random;
            this.fireGun = System.TimeSpan.FromMilliseconds((double)(1500 + this.getRandomRange(1000)));
            this.startingStateId = startId;
        }
        /// <summary>
        /// Appends eight state records (ids 100, 101, 102, 104, 130, 131, 134, 135) to the base's
        /// shared stateData list and gives 100 and 101 head and chest hit rectangles. A second call
        /// appends the records again.
        /// </summary>
        public void addStates(int randomNumber)
        {
            List<EnemyStateData> states = EDMBase.stateData;

            EnemyStateData.targetRectangles tR = new EnemyStateData.targetRectangles(); 
            EnemyStateData esdTemp = new EnemyStateData();

            esdTemp = EDMBase.addEnemyStateData(100, 1, 1, 4, 3, 7, 2, false, 0, 13, true);           
            states.Add(esdTemp);

            esdTemp = new EnemyStateData();
            esdTemp = EDMBase.addEnemyStateData(101, 2, 1, 4, 3, 7, 2, false, 0, 13, false);
            states.Add(esdTemp);

            esdTemp = new EnemyStateData();
            esdTemp = EDMBase.addEnemyStateData(102, 3, 1, 4, 3, 7, 2, false, 0, 24, false);
            states.Add(esdTemp);

            esdTemp = new EnemyStateData();
            esdTemp = EDMBase.addEnemyStateData(104, 4, -1, -1, -1, -1, -1, false, 0, 50, false);
            states.Add(esdTemp);

            esdTemp = new EnemyStateData();
            esdTemp = EDMBase.addEnemyStateData(130, 30, -1, -1, -1, -1, -1, false, 0, 9, false);
            states.Add(esdTemp);

            esdTemp = new EnemyStateData();
            esdTemp = EDMBase.addEnemyStateData(131, 31, -1, -1, -1, -1, -1, false, 0, 5, false);
            states.Add(esdTemp);

            esdTemp = new EnemyStateData();
            esdTemp = EDMBase.addEnemyStateData(134, 34, -1, -1, -1, -1, -1, false, 0, 6, false);
            states.Add(esdTemp);

            esdTemp = new EnemyStateData();
            esdTemp = EDMBase.addEnemyStateData(135, 35, -1, -1, -1, -1, -1, false, 0, 19, false);
            states.Add(esdTemp);

            // Head spans x 55 to 67 and y 28 to 39. Chest starts at y 40, so the two touch without
            // overlapping and a point at (60, 40) counts as chest. addDamage takes the first
            // rectangle that contains the point.
            EDMBase.addRectangle(100, new Rectangle(55, 28, 13, 12), EnemyStateData.targetRectangles.targetType.Head);
            EDMBase.addRectangle(100, new Rectangle(54, 40, 14, 25), EnemyStateData.targetRectangles.targetType.Chest);

            EDMBase.addRectangle(101, new Rectangle(55, 28, 13, 12), EnemyStateData.targetRectangles.targetType.Head);
            EDMBase.addRectangle(101, new Rectangle(54, 40, 14, 25), EnemyStateData.targetRectangles.targetType.Chest);


           

            // When reached through addInstance, this value is replaced straight afterwards. It
            // only stands when addStates is called on its own.
            this.fireGun = System.TimeSpan.FromMilliseconds((double)(1000 + randomNumber)); ;
        }
        public void changeStateRobotA(SpriteDisplayDataManager spriteDM, HeroStatusData heroStatus, Microsoft.Xna.Framework.GameTime gameTime, SoundEffectsManager soundEM)
        {
            // Reset first, so it reads "GunFlash" only on the update in which a shot is fired.
            passVariable = "None";



            // A "Fall" entry kills a living enemy at once and selects state 10 without going
            // through addDamage. The list is read here but not cleared.
            if (variable.Count > 0 & this.isAlive)
            {
                foreach (string v in variable)
                {
                    if (v == "Fall")
                    {
                        soundEM.addSFX("MaleScream", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        this.isAlive = false;
                        EDMBase.selectCurrentStateData(10);
                    }
                }
            }

            // Damage queued since the last update is applied once and zeroed. If the hit set
            // isDizzy, the dizzy state is entered only when not already current, so repeated hits
            // do not restart it. It is never entered when the state's dizzy id is -1.
            if (pendingDamage > 0)
            {
                this.addDamage(pendingDamage, heroStatus,soundEM);
                pendingDamage = 0;
                if (this.isDizzy & EDMBase.currentStateData.stateId != EDMBase.currentStateData.dizzyStateId & EDMBase.currentStateData.dizzyStateId != -1) //dont wanr to get stuck 
                {
                    EDMBase.selectCurrentStateData(EDMBase.currentStateData.dizzyStateId);
                    this.isDizzy = true;
                }
            }

            if (this.isAlive)
            {
                if (this.shield < 20)
                {
                    // Progress grows by elapsed ms over 6400; at 16 ms a frame that is 0.0025 per
                    // frame, about 400 frames. ElapsedGameTime.Milliseconds is the millisecond
                    // component, which equals the total only for frames under one second.
                    this.shieldReChargeProgress += gameTime.ElapsedGameTime.Milliseconds / this.shieldRecharge.TotalMilliseconds;
                    if (this.shieldReChargeProgress >= 1)//got shield back
                    {
                        // Recovering from zero shield resets to state 9 and zeroes the fire timer,
                        // so the enemy does not shoot the moment it recovers. Recharge adds 50 in
                        // one step: 0 becomes 50 and 15 becomes 65, and the shield is then no
                        // longer below 20, so recharging stops.
                        if (this.shield <= 0)
                        {
                            EDMBase.selectCurrentStateData(9);
                            fireGunProgress = 0;//dont fire on reset  
                        }
                        this.shieldReChargeProgress = 0;
                        this.shield += 50;
                    }
                    if (this.shield > 100)
                        this.shield = 100;

                }

                // Only the first matching branch runs each update, giving this priority: first
                // frame, shield down, dizzy, walking, firing, then a flagged transition.
                if (this.firstTime)
                {
                    EDMBase.selectCurrentStateData(startingStateId);
                    firstTime = false;
                }
                else if (this.shield <= 0)
                {
                    if (EDMBase.currentStateData.stateId != EDMBase.currentStateData.shieldDownStateId & EDMBase.currentStateData.shieldDownStateId != -1)
                        EDMBase.selectCurrentStateData(EDMBase.currentStateData.shieldDownStateId);
                }
                else if (this.isDizzy)
                {
                    // isDizzy stays set only while state 3 is current; any other state clears it
                    // here.
                    if (EDMBase.currentStateData.stateId != 3)
                        this.isDizzy = false;
                }
                else if (this.goal == EnemyDataManger.goalEnum.MoveTo)
                {
                    // Walking states 13 and 14 are not reselected while active. At base X 100 and
                    // target X 200 the difference is -100, so state 14 is chosen. Within 50 either
                    // way the goal switches to StandFight.
                    if (EDMBase.currentStateData.stateId != 13 & EDMBase.currentStateData.stateId != 14)
                    {
                        float differenceValue = basePosition.X - this.moveToLocation.X;
                        if (differenceValue < -50)
                            EDMBase.selectCurrentStateData(14);
                        else if (differenceValue > 50)
                            EDMBase.selectCurrentStateData(13);
                        else
                            this.goal = EnemyDataManger.goalEnum.StandFight;
                    }
                }
                else if (this.goal == EnemyDataManger.goalEnum.StandFight)
                {
                    // A shot needs a state with a shot id. Otherwise progress keeps growing past
                    // 1, so the enemy fires on the first update in a state that can fire.
                    this.fireGunProgress += gameTime.ElapsedGameTime.Milliseconds / this.fireGun.TotalMilliseconds;
                    if (this.fireGunProgress >= 1 & EDMBase.currentStateData.fireShotId != -1)
                    {
                        passVariable = "GunFlash";
                        soundEM.addSFX("LasetBShot", SoundEffectsManager.soundData.soundEffectType.SFX, false);

                        fireGunProgress = 0;
                        EDMBase.selectCurrentStateData(EDMBase.currentStateData.fireShotId);

                        EDMBase.selectCurrentStateDataIndependent(30, Vector2.Zero, 0f, -1);

                        // fireAtTargetOdds must run before isBigShot is read, since it resets and
                        // sets that flag. With a roll of 1 to 100, odds of 20 hit on rolls 1 to 19
                        // (19%). Odds of 0 or less never hit, and odds of 100 or more always hit.
                        if (fireAtTargetOdds(heroStatus) > getRandomRange(100))
                        {
                            if (isBigShot)
                                this.heroDamage.amount = bigShot;
                            else
                                this.heroDamage.amount = damage;
                            this.heroDamage.type = CurrentDisplayManagers.damageTypeEnum.Body;
                        }
                        else //   miss logic
                        {
                            doMissLogic(heroStatus.currentPosition, getRandomRange(100));

                        }
                    }
                }
                else if (this.flagForStateChange)
                {
                    // Reached only when the goal is neither MoveTo nor StandFight and no earlier
                    // branch ran. changeStateDetails raised the flag after already moving to the
                    // next state, so this advances once more, to that state's own nextStateId.
                    this.flagForStateChange = false;
                    if (EDMBase.currentStateData.stateId != EDMBase.currentStateData.nextStateId)
                        EDMBase.selectCurrentStateData(EDMBase.currentStateData.nextStateId);
                }
            }
            else if (!this.isAlive)
            {
                // A dead enemy moves to the dead depth offset. The death state is selected only
                // when not already current, so it is not restarted every update.
                this.baseDepthOffset = this.deadDepthOffset;
                if (EDMBase.currentStateData.stateId != EDMBase.currentStateData.deathStateId & EDMBase.currentStateData.deathStateId != -1)
                {
                    EDMBase.selectCurrentStateData(EDMBase.currentStateData.deathStateId);
                }
            }
            // Overlay effects run alongside the main state: each waits out its counter one update
            // at a time, then advances and draws. Entries queued in deleteIndependentStateData are
            // removed after the loop, because removing from a List while a foreach enumerates it
            // throws InvalidOperationException.
            if (EDMBase.independentStateData.Count > 0)
            {
                foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride sd in EDMBase.independentStateData)
                {
                    if (sd.stateData.waitCounter <= 0)
                    {
                        EDMBase.changeStateDetailsIndepent(sd, gameTime);
                        EDMBase.setDisplayOverRide(spriteDM, sd);
                    }
                    else
                        sd.stateData.waitCounter--;

                }
                foreach (EnemyDisplayManagerBase.EnemeyStateDataOverride sd1 in EDMBase.deleteIndependentStateData)
                    EDMBase.independentStateData.Remove(sd1);
                EDMBase.deleteIndependentStateData.Clear();

            }

            // The main state is advanced before base data and display are written, so this update
            // draws the state it chose.
            changeStateDetails(EDMBase.currentStateData, gameTime, soundEM);
            EDMBase.addBaseData(instanceId, basePosition, depthOffset, baseDepthOffset, deadDepthOffset);
            EDMBase.setDisplay(spriteDM, EDMBase.currentStateData);

        }

        /// <summary>
        /// Places a miss effect near the hero. Within 100 px of the enemy it uses state 32 at y
        /// 483; hero to the right uses 33 at y 520, and hero to the left uses 31 at y 473. Hero X
        /// 300 and base X 250 differ by 50, so state 32.
        /// </summary>
        private void doMissLogic(Vector2 heroPosition, int randomNumber)
        {
            float positionDiff = Math.Abs(heroPosition.X - basePosition.X);
            if (positionDiff < 100)
            {
                // randomNumber comes from getRandomRange(100). Rolls 1 to 49 (49%) put the effect
                // 20 to the right at depth 0.31; rolls 50 to 100 (51%) put it 20 to the left at
                // depth 0.61.
                if (randomNumber < 50)
                    EDMBase.selectCurrentStateDataIndependent(32, new Vector2(heroPosition.X + 20, 483), 0.31f, -1);
                else
                    EDMBase.selectCurrentStateDataIndependent(32, new Vector2(heroPosition.X - 20, 483), 0.61f, -1);
            }
            else if (heroPosition.X > basePosition.X) // heore to right
            {
                if (randomNumber < 50)
                    EDMBase.selectCurrentStateDataIndependent(33, new Vector2(heroPosition.X + 20, 520), 0.31f, -1);
                else
                    EDMBase.selectCurrentStateDataIndependent(33, new Vector2(heroPosition.X - 20, 520), 0.61f, -1);
            }
            else
            {

                if (randomNumber < 50)
                    EDMBase.selectCurrentStateDataIndependent(31, new Vector2(heroPosition.X + 20, 473), 0.31f, -1);
                else
                    EDMBase.selectCurrentStateDataIndependent(31, new Vector2(heroPosition.X - 20, 473), 0.61f, -1);
            }
        }
        /// <summary>
        /// Returns 1 to Upper inclusive, since Random.Next(Upper) gives 0 to Upper - 1. Upper 0
        /// returns 1, and a negative Upper makes Random.Next throw ArgumentOutOfRangeException.
        /// </summary>
        public int getRandomRange(int Upper)
        {
            return myRandom.Next(Upper) + 1;
        }
        /// <summary>
        /// Sums an action modifier (Prone +50, Aiming +10, Moving -20, Firing +5, others 0) and a
        /// timeLength modifier. Moving with timeLength 3000 gives -20 + 40 = 20, while Prone with
        /// 7000 gives 130, a certain hit.
        /// </summary>
        private int fireAtTargetOdds(HeroStatusData heroStatus)
        {
            int returnOdds = 0;

            if (heroStatus.currectActionType == HeroStatusData.currentAction.Prone)
                returnOdds += 50;
            else if (heroStatus.currectActionType == HeroStatusData.currentAction.Aiming)
                returnOdds += 10;
            else if (heroStatus.currectActionType == HeroStatusData.currentAction.Moving)
                returnOdds -= 20;
            else if (heroStatus.currectActionType == HeroStatusData.currentAction.Firing)
                returnOdds += 5;

            // Cleared on every call and set only for timeLength over 6000, so it reflects the
            // latest shot.
            this.isBigShot = false;
            // Thresholds are strict and checked from the top: exactly 6000 gives +60, and 1000 or
            // less adds nothing.
            if (heroStatus.timeLength > 6000)
            {
                this.isBigShot = true;
                returnOdds += 80;
            }
            else if (heroStatus.timeLength > 4000)
                returnOdds += 60;
            else if (heroStatus.timeLength > 2000)
                returnOdds += 40;
            else if (heroStatus.timeLength > 1000)
                returnOdds += 20;

            return returnOdds;

        }
        /// <summary>
        /// The multiplier depends on where targetPosition falls in the current state's hit
        /// rectangles and on whether the shield is still up.
        /// </summary>
        private void addDamage(int damage, HeroStatusData heroStatusData, SoundEffectsManager soundEM)
        {
            bool debug = true;
            if (debug)
                Console.WriteLine("dmg i=" + this.instanceId.ToString() + " shield =" + this.shield.ToString() + " hp=" + this.health.ToString() + " damge = " + damage);

            bool hadShield = false;
            if (this.shield > 0) hadShield = true;

            // targetPosition is truncated to whole pixels. If no rectangle contains it, hit stays
            // NA and takes the default branch.
            Point p = new Point((int)this.targetPosition.X, (int)this.targetPosition.Y);
            EnemyStateData.targetRectangles.targetType hit = EnemyStateData.targetRectangles.targetType.NA;

            foreach (EnemyStateData.targetRectangles trs in EDMBase.currentStateData.targetHitRectangles)
            {
                if (trs.rect.Contains(p))
                {
                    hit = trs.target;
                    break;
                }
            }
            soundEM.addSFX("MaleGrunt", SoundEffectsManager.soundData.soundEffectType.SFX, false);

            // Rolls 1 to 39 (39%) show effect 31, 40 to 74 (35%) effect 32, and 75 to 100 (26%)
            // effect 33, at the hero's target position.
            int hitRandom = this.getRandomRange(100);
            if (hitRandom < 40)
                EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.1f, -1);
            else if (hitRandom < 75)
                EDMBase.selectCurrentStateDataIndependent(32, heroStatusData.targetPosition, 0.1f, -1);
            else
                EDMBase.selectCurrentStateDataIndependent(33, heroStatusData.targetPosition, 0.1f, -1);

            switch (hit)
            {
                case EnemyStateData.targetRectangles.targetType.Head:

                    // A shielded head hit costs 10% (50 becomes 5) but makes the enemy dizzy. An
                    // unshielded head hit takes the full amount and shows effect 34.
                    if (this.shield > 0)
                    {
                        soundEM.addSFX("SoldierHit", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        EDMBase.selectCurrentStateDataIndependent(31, heroStatusData.targetPosition, 0.01f, -1);

                        this.shield -= (int)(damage * 0.1f);
                        this.isDizzy = true;
                    }
                    else
                    {
                        soundEM.addSFX("SoldierHit", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        EDMBase.selectCurrentStateDataIndependent(34, heroStatusData.targetPosition, 0.01f, -1);
                        this.shield -= damage;
                    }
                    break;
                case EnemyStateData.targetRectangles.targetType.Chest:
                    soundEM.addSFX("SoldierHit", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                    this.shield -= damage;
                    break;
                // Any other hit, including no rectangle match, costs 10% while shielded and 75%
                // otherwise, truncated: 50 becomes 5 or 37.
                default:
                    soundEM.addSFX("SoldierHit", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                    Console.WriteLine("Limb hit " + p.ToString() + " state = " + EDMBase.currentStateData.stateId.ToString());
                    if (this.shield > 0)
                    {
                        this.shield -= (int)(damage * 0.1f);
                    }
                    else
                    {
                        this.shield -= (int)(damage* 0.75f);
                    }
                    break;
            }
            // Overflow carries into health: shield 20 hit on the chest for 50 drops to -30, so
            // health loses 30 and the shield returns to 0. Dead enemies are skipped, so the scream
            // plays once.
            if (this.shield < 0 & this.isAlive)
            {
                this.health += this.shield;
                this.shield = 0;

                if (this.health <= 0)
                {
                    this.isAlive = false;
                    soundEM.addSFX("MaleScream", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                }
            }


        }
        /// <summary>
        /// When updateState returns true and the state names a different next state, it moves
        /// straight there and raises flagForStateChange for the update's last branch. States 5 and
        /// 11 also play impact sounds as they hand over.
        /// </summary>
        private void changeStateDetails(EnemyStateData state, GameTime gameTime, SoundEffectsManager soundEM)
        {
            if (EDMBase.updateState(state, true, gameTime))
            {
                if (state.nextStateId != state.stateId & state.nextStateId != -1)
                {
                    this.flagForStateChange = true;
                    // State 5 moves on to 8 when the roll is over 50, for this pass only.
                    int nextStateId = state.nextStateId;
                    if(state.stateId == 5)
                    {
                        if(getRandomRange(100) > 50)
                            nextStateId = 8;
                    }
                    EDMBase.selectCurrentStateData(nextStateId);
                    if (state.stateId == 5 | state.stateId == 11)
                    {
                        soundEM.addSFX("Thump", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        soundEM.addSFX("Splat", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                    }

                }

            }

        }

        public int instanceId = 0;
        public Vector2 basePosition = Vector2.Zero;
        public float depthOffset = 0;
        /// <summary>
        /// Draw depth while alive; replaced by deadDepthOffset once the enemy dies.
        /// </summary>
        public float baseDepthOffset = .2f;
        public float deadDepthOffset = .16f;
        public bool isOn = false;

        public bool isAlive = true;
        /// <summary>
        /// Absorbs damage before health and is clamped at 100 during recharge.
        /// </summary>
        public int shield = 0;
        public int health = 0;
        bool isDizzy = false;
        public int examId = -1;
        public bool isBigShot = false;
        public Random myRandom = new Random();
        /// <summary>
        /// MoveTo walks toward moveToLocation until within 50 px and then becomes StandFight, the
        /// only goal that fires.
        /// </summary>
        public EnemyDataManger.goalEnum goal = EnemyDataManger.goalEnum.StandFight;
        public EnemyDisplayManagerBase.positionEnum positionType = EnemyDisplayManagerBase.positionEnum.BG;
        public int startingStateId = 1;
        /// <summary>
        /// Scanned each update for "Fall", which kills the enemy outright.
        /// </summary>
        public List<string> variable = new List<string>();
        bool firstTime = true;
        public Vector2 moveToLocation = Vector2.Zero;
        /// <summary>
        /// Filled in on a hit with damage or bigShot and type Body; this code does not clear it
        /// between shots.
        /// </summary>
        public CurrentDisplayManagers.damageData heroDamage = new CurrentDisplayManagers.damageData();
        public string passVariable = "None";
        public bool flagForStateChange = false;

        public bool hasBeenShot = false;
        /// <summary>
        /// Queued by callers, applied on the next update, then zeroed.
        /// </summary>
        public int pendingDamage = 0;
        /// <summary>
        /// Point tested against the current state's hit rectangles in addDamage.
        /// </summary>
        public Vector2 targetPosition = Vector2.Zero;


        /// <summary>
        /// Time between shots. addInstance replaces this default with 1501 to 2500 ms.
        /// </summary>
        public TimeSpan fireGun = System.TimeSpan.FromMilliseconds(2000);
        double fireGunProgress = 0;

        /// <summary>
        /// Time for the shield to gain one step of 50.
        /// </summary>
        TimeSpan shieldRecharge = System.TimeSpan.FromMilliseconds(6400);
        double shieldReChargeProgress = 0;

        /// <summary>
        /// Holds the state list, overlay effects and current state that every method here reads and
        /// changes.
        /// </summary>
        public EnemyDisplayManagerBase EDMBase = new EnemyDisplayManagerBase();
    }
}

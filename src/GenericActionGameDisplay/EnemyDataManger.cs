/*
 * Holds the enemy instances in four lists, one per display manager class, and serves queries and
 * commands by scanning those lists in turn. The wave AI counts active enemies and dispatches goals
 * and per-frame updates by a type code from 1 to 4. Shot handling hit-tests a point against an
 * enemy's current sprite frame, first by its box and then by the texture's containsAlpha table.
 * Names raised by corridor enemies during updates gather in variables, and checkVariable turns
 * them into effects. testRectangle, p and pForTarget are scratch fields reused across calls, and
 * testFiredAt reads pForTarget right after testFiredAtSpecific writes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Graphics;
using static GenericActionGameDisplay.CurrentDisplayManagers;

namespace GenericActionGameDisplay
{
    public class EnemyDataManger
    {
        //current Enemy Managers
        public List<EnemyDisplayManagerBlueTwoLevels> enemyDMSoldiersBlue = new List<EnemyDisplayManagerBlueTwoLevels>();
        /// <summary>
        /// Type codes in setEnemyInstanceGoal and changeState map to these lists: 1 for the
        /// two-level soldiers above, 2 for this corridor list, 3 for training robots and 4 for
        /// lower-level enemies.
        /// </summary>
        public List<EnemyDisplayManagerBlueCorridorA> enemyDMBlueCorridorA = new List<EnemyDisplayManagerBlueCorridorA>();
        public List<EnemyDisplayTrainingRobot> enemyDMTrainingRobot = new List<EnemyDisplayTrainingRobot>();
        public List<EnemyDisplayManagerLowerLevel> enemyDMLowerLevel = new List<EnemyDisplayManagerLowerLevel>();
        /// <summary>
        /// Filled in changeState from alive corridor enemies. checkVariable reads the list but
        /// nothing here removes entries, so each checkVariable call applies every stored name
        /// again.
        /// </summary>
        public List<string> variables = new List<string>();

        public string debugText = "";

        public Rectangle tempRectangle = new Rectangle();

        //used to determine number of active enemies
        public int getActiveEnemyCount()
        {
            // An enemy counts while it is switched on and alive. It also counts while it is on but
            // dead and its current frame has not reached the state's end frame. Example: on, dead,
            // at frame 5 of end frame 9 counts, but at frame 9 it no longer does. Switched-off
            // instances never count.
            int activeEnemyCount = 0;
            foreach (EnemyDisplayManagerBlueTwoLevels sb in enemyDMSoldiersBlue)
            {
                if (sb.isOn & sb.isAlive) activeEnemyCount++;
                else if (sb.isOn & !sb.isAlive & !(sb.EDMBase.currentStateData.currentFrame == sb.EDMBase.currentStateData.endFrame)) activeEnemyCount++;
            }
            foreach (EnemyDisplayManagerBlueCorridorA sb in enemyDMBlueCorridorA)
            {
                if (sb.isOn & sb.isAlive) activeEnemyCount++;
                else if (sb.isOn & !sb.isAlive & !(sb.EDMBase.currentStateData.currentFrame == sb.EDMBase.currentStateData.endFrame)) activeEnemyCount++;
            }
            foreach (EnemyDisplayTrainingRobot sb in enemyDMTrainingRobot)
            {
                if (sb.isOn & sb.isAlive) activeEnemyCount++;
                else if (sb.isOn & !sb.isAlive & !(sb.EDMBase.currentStateData.currentFrame == sb.EDMBase.currentStateData.endFrame)) activeEnemyCount++;
            }
            foreach (EnemyDisplayManagerLowerLevel sb in enemyDMLowerLevel)
            {
                if (sb.isOn & sb.isAlive) activeEnemyCount++;
                else if (sb.isOn & !sb.isAlive & !(sb.EDMBase.currentStateData.currentFrame == sb.EDMBase.currentStateData.endFrame)) activeEnemyCount++;
            }
            return activeEnemyCount;
        }

        //used to temp goal (used for special scenes)
        public enum goalEnum { StandFight, MoveTo, Cover, TrainingWait, RechargeShield };

        //return the total cover damage that needs to be applied a second time after cover check
        public int getTotalCoverDamage()
        {
            // Only the two-level soldiers and the lower-level enemies are asked for pending cover
            // damage; corridor and training instances add nothing to the total.
            int total = 0;
            foreach (EnemyDisplayManagerBlueTwoLevels sb in enemyDMSoldiersBlue)
                total += sb.getPendingCoverDamage();
            foreach (EnemyDisplayManagerLowerLevel sb in enemyDMLowerLevel)
                total += sb.getPendingCoverDamage();
            return total;
        }
        //used to check for target
        private Rectangle testRectangle = Rectangle.Empty;
        /// <summary>
        /// p and testRectangle are shared with testFiredAt, which reassigns both, so their values
        /// only hold within a single call.
        /// </summary>
        private Point p = Point.Zero;
        /// <summary>
        /// Returns On for the first enemy whose frame box holds the point, scanning the soldier,
        /// corridor, lower-level and then training lists. With isAlive true, a dead enemy under the
        /// point is passed over and the scan goes on. The point is currentLocation truncated to
        /// int. The box gets its size from the sprite rectangle of the clip's current frame number,
        /// and its top-left from basePosition less the origin, each cast separately. Enemies with
        /// no base image are skipped, as are those with examId -1 when examRequired is set.
        /// </summary>
        public TargetDistance checkTarget(Vector2 currentLocation, bool isAlive, bool examRequired, SpriteRectableDisplayManager spriteRDM)
        {
            testRectangle = Rectangle.Empty;
            p = Point.Zero;
            p.X = (int)currentLocation.X;
            p.Y = (int)currentLocation.Y;
            foreach (EnemyDisplayManagerBlueTwoLevels sb in enemyDMSoldiersBlue)
            {
                if (sb.EDMBase.currentClip.baseImageName != null  & checkRequired(examRequired, sb.examId))
                {
                    testRectangle = spriteRDM.getSpriteRectangle(sb.EDMBase.currentClip.myTextureMapName, sb.EDMBase.currentClip.baseImageName, 
                                                                    sb.EDMBase.currentClip.currentFrameNumber);
                    testRectangle.X = (int)sb.basePosition.X - (int)sb.EDMBase.currentClip.origin.X;
                    testRectangle.Y = (int)sb.basePosition.Y - (int)sb.EDMBase.currentClip.origin.Y;
                    
                    // The else belongs to if (isAlive), so with isAlive false any enemy under the
                    // point is a hit whatever its own alive flag.
                    if (testRectangle.Contains(p))
                        if (isAlive)
                        {
                            if (sb.isAlive) return TargetDistance.On;
                        }
                        else return TargetDistance.On;
                }
            }
            foreach (EnemyDisplayManagerBlueCorridorA sb in enemyDMBlueCorridorA)
            {
                if (sb.EDMBase.currentClip.baseImageName != null & checkRequired(examRequired, sb.examId))
                {
                    testRectangle = spriteRDM.getSpriteRectangle(sb.EDMBase.currentClip.myTextureMapName, sb.EDMBase.currentClip.baseImageName,
                                                                    sb.EDMBase.currentClip.currentFrameNumber);
                    testRectangle.X = (int)sb.basePosition.X - (int)sb.EDMBase.currentClip.origin.X;
                    testRectangle.Y = (int)sb.basePosition.Y - (int)sb.EDMBase.currentClip.origin.Y;
                    
                    if (testRectangle.Contains(p))
                        if (isAlive)
                        {
                            if (sb.isAlive) return TargetDistance.On;
                        }
                        else return TargetDistance.On;
                }
            }
            foreach (EnemyDisplayManagerLowerLevel sb in enemyDMLowerLevel)
            {
                if (sb.EDMBase.currentClip.baseImageName != null & checkRequired(examRequired, sb.examId))
                {
                    testRectangle = spriteRDM.getSpriteRectangle(sb.EDMBase.currentClip.myTextureMapName, sb.EDMBase.currentClip.baseImageName,
                                                                    sb.EDMBase.currentClip.currentFrameNumber);
                    testRectangle.X = (int)sb.basePosition.X - (int)sb.EDMBase.currentClip.origin.X;
                    testRectangle.Y = (int)sb.basePosition.Y - (int)sb.EDMBase.currentClip.origin.Y;
                    
                    if (testRectangle.Contains(p))
                        if (isAlive)
                        {
                            if (sb.isAlive) return TargetDistance.On;
                        }
                        else return TargetDistance.On;
                }
            }
            foreach (EnemyDisplayTrainingRobot sb in enemyDMTrainingRobot)
            {
                if (sb.EDMBase.currentClip.baseImageName != null & checkRequired(examRequired, sb.examId))
                {
                    testRectangle = spriteRDM.getSpriteRectangle(sb.EDMBase.currentClip.myTextureMapName, sb.EDMBase.currentClip.baseImageName,
                                                                    sb.EDMBase.currentClip.currentFrameNumber);
                    testRectangle.X = (int)sb.basePosition.X - (int)sb.EDMBase.currentClip.origin.X;
                    testRectangle.Y = (int)sb.basePosition.Y - (int)sb.EDMBase.currentClip.origin.Y;
                    
                    if (testRectangle.Contains(p))
                        if (isAlive)
                        {
                            if (sb.isAlive) return TargetDistance.On;
                        }
                        else return TargetDistance.On;
                }
            }
            return TargetDistance.Not;
        }

        /// <summary>
        /// Filters by exam id only when asked. It returns false just for examRequired with a value
        /// of -1, and true for any other id or when examRequired is false.
        /// </summary>
        private bool checkRequired(bool examRequired, int value)
        {
            if (!examRequired)
                return true;
            if (value == -1) 
                return false;
            return true;
        }

        //check variables to see if any relevent changes are required
        public void checkVariable()
        {
            // Names other than the three handled here are ignored. For "TrainingBPowerDown" only
            // the first training robot with instanceId 0 is flagged, because the break ends the
            // search.
            foreach (string var in variables)
            {
                if (var == "LeftPlatformDown" | var == "RightPlatformDown")
                {
                    addVariableToEnemyInstance("Blue",var);
                }
                else if (var == "TrainingBPowerDown")
                {
                    foreach (EnemyDisplayTrainingRobot sb in enemyDMTrainingRobot)
                    {
                        if (sb.instanceId == 0)
                        {
                            sb.powerHit = true;
                            break;
                        }
                    }
                }
            }
        }
        
        //add variable to specified instance
        private void addVariableToEnemyInstance(string instanceName, string variable)
        {
            // Only "Blue" does anything. A soldier qualifies when it is on, alive and has a state
            // id of at most 3 or exactly 7. "LeftPlatformDown" adds "Fall" to those at X 640 or
            // more, and "RightPlatformDown" to those below 640. Example: an alive soldier at X 700
            // in state 2 gets "Fall" on LeftPlatformDown. The add repeats on each checkVariable
            // call while the name stays in variables.
            if (instanceName == "Blue")
            {
                foreach (EnemyDisplayManagerBlueTwoLevels sb in enemyDMSoldiersBlue)
                {
                    if (sb.isOn & sb.isAlive)
                        if (sb.EDMBase.currentStateData.stateId <= 3 | sb.EDMBase.currentStateData.stateId == 7)
                        {
                            if (variable == "LeftPlatformDown" & sb.basePosition.X >= 640) sb.variable.Add("Fall");
                            else if (variable == "RightPlatformDown" & sb.basePosition.X < 640) sb.variable.Add("Fall");
                        }
                }
            }
        }

        //add damage to targeted instance
        public void addDamage(List<damageDataNoHero> damageListNonHero, Vector2 targetPosition)
        {
            // Entries whose objectType is not Enemy are skipped, and each hit position comes from
            // the entry's own adjTargetPosition.
            foreach (damageDataNoHero sb in damageListNonHero)
            {
                if (sb.objectType == DisplayDataGameVersion.ObjectTypeEnum.Enemy)
                    addDamageToEnemyInstance(sb.entityId, sb.amount, sb.adjTargetPosition);
            }
        }

        //add damage to selected Instance
        private void addDamageToEnemyInstance(int instanceId, int damage, Vector2 targetPosition)
        {
            // Damage accumulates into pendingDamage here, while testFiredAt overwrites it. Only
            // the two-level soldier and corridor lists are searched. Every instance in either list
            // whose instanceId matches is hit, so an id present in both lists damages both.
            foreach (EnemyDisplayManagerBlueTwoLevels sb in enemyDMSoldiersBlue)
            {
                if (sb.instanceId == instanceId)
                {
                    sb.pendingDamage += damage;
                    sb.targetPosition = targetPosition;
                    sb.hasBeenShot = true;
                }
            }
            foreach (EnemyDisplayManagerBlueCorridorA sb in enemyDMBlueCorridorA)
            {
                if (sb.instanceId == instanceId)
                {
                    sb.pendingDamage += damage;
                    sb.targetPosition = targetPosition;
                    sb.hasBeenShot = true;
                }
            }
        }

        //test for Firedat with two levels of collision areas
        private bool isAliveToggle(bool isAlive, bool care)
        {
            // Same as !care || isAlive: the alive test applies only when care is true.
            if (!care) return true;
            if (isAlive) return true;
            return false;
        }

        /// <summary>
        /// Holds the last box-hit point as an offset inside the enemy's frame, clamped at zero;
        /// testFiredAt copies it into the enemy's targetPosition.
        /// </summary>
        Vector2 pForTarget = Vector2.Zero;
        
        /// <summary>
        /// A hit needs the point inside the frame's box and a true containsAlpha entry at the
        /// matching texel. The point is made local to the frame and saved in pForTarget, then
        /// shifted by the frame's offset in the texture to index containsAlpha. Example: p
        /// (110,205), basePosition (100,200), origin (8,16) and a frame at (64,0) in the texture
        /// give local (18,21) and texel (82,21). p is a copy, so the caller's point is unchanged.
        /// </summary>
        private bool testFiredAtSpecific(Point p, Vector2 basePosition, Vector2 origin, Rectangle spriteRect, TextureData t)
        {
            if (TestForHitNonAlphaValueOnTexture(p, basePosition - origin, spriteRect))
            {
                p.X = p.X - ((int)basePosition.X - (int)origin.X);
                p.Y = p.Y - ((int)basePosition.Y - (int)origin.Y);
                // The box test truncates basePosition minus origin as one value, while the offset
                // here truncates each part, which can leave the point one pixel negative. Example:
                // basePosition.X 100.6 and origin.X 0.7 put the box at 99 but the offset at 100.
                // So p.X 99 passes the box test yet maps to -1, which is clamped here to 0.
                if (p.Y < 0) p.Y = 0;
                if (p.X < 0) p.X = 0;
                pForTarget = new Vector2(p.X, p.Y);
                p.X = p.X + spriteRect.X;
                p.Y = p.Y + spriteRect.Y;

                if (t.containsAlpha[p.X, p.Y]) return true;
                
            }
            return false;
        }

        //used to test for Firedat for all enemy instances
        public bool testFiredAt(bool isAliveSwitch, Vector2 targetPosition, List<TextureData> myCurrentTextures, int damage, EnemyDisplayManagerBase.positionEnum positionType, out int examId, bool removeExamID, SpriteRectableDisplayManager spriteRDM)
        {
            //default
            examId = -1;
            //convert targetposition into a point
            p = new Point();
            // Stops at the first enemy hit, scanning the soldier, corridor, training and then
            // lower-level lists, so one call marks at most one enemy. A candidate must pass the
            // alive filter, have a base image and share positionType. It is tested only against
            // uncompressed textures whose name matches its clip's texture map, using the state
            // data's current frame. examId stays -1 when nothing is hit.
            pForTarget = Vector2.Zero;
            p.X = (int)targetPosition.X;
            p.Y = (int)targetPosition.Y;

            foreach (EnemyDisplayManagerBlueTwoLevels sb in enemyDMSoldiersBlue)
            {
                
                if (isAliveToggle(sb.isAlive,isAliveSwitch) & sb.EDMBase.currentClip.baseImageName != null & sb.positionType == positionType)
                {
                    foreach (TextureData t in myCurrentTextures)
                    { 
                        //only test uncompressed bit array data
                        if ((sb.EDMBase.currentClip.myTextureMapName == t.textureName) & t.isCompressed == false)
                        {

                            testRectangle = spriteRDM.getSpriteRectangle(sb.EDMBase.currentClip.myTextureMapName, sb.EDMBase.currentClip.baseImageName, sb.EDMBase.currentStateData.currentFrame);
                            if (testFiredAtSpecific(p, sb.EDMBase.basePosition, sb.EDMBase.currentClip.origin, testRectangle, t))
                            {
                                // With removeExamID set, the enemy's examId is cleared to -1
                                // before it is copied out, so the caller gets -1 and checkTarget
                                // with examRequired skips that enemy afterwards. Otherwise the
                                // stored id is returned unchanged.
                                if (removeExamID)
                                {
                                    sb.examId = -1;
                                    examId = sb.examId;
                                }
                                else
                                    examId = sb.examId;

                                // A damage of zero only reports the hit. Otherwise pendingDamage
                                // is overwritten rather than added to, and targetPosition takes
                                // the frame-local point left in pForTarget by the
                                // testFiredAtSpecific call just made.
                                if (damage != 0)
                                {
                                    sb.targetPosition = pForTarget;
                                    sb.pendingDamage = damage;
                                    sb.hasBeenShot = true;
                                }

                                return true;
                            }
                        }
                    }
                }
            }
            foreach (EnemyDisplayManagerBlueCorridorA sb in enemyDMBlueCorridorA)
            {
                if (isAliveToggle(sb.isAlive, isAliveSwitch) & sb.EDMBase.currentClip.baseImageName != null & sb.positionType == positionType)
                {
                    foreach (TextureData t in myCurrentTextures)
                    {
                        //only test uncompressed bit array data
                        if ((sb.EDMBase.currentClip.myTextureMapName == t.textureName) & t.isCompressed == false)
                        {
                            
                            testRectangle = spriteRDM.getSpriteRectangle(sb.EDMBase.currentClip.myTextureMapName, sb.EDMBase.currentClip.baseImageName, sb.EDMBase.currentStateData.currentFrame);
                            if (testFiredAtSpecific(p, sb.EDMBase.basePosition, sb.EDMBase.currentClip.origin, testRectangle, t))
                            {
                                if (removeExamID)
                                {
                                    sb.examId = -1;
                                    examId = sb.examId;
                                }
                                else
                                    examId = sb.examId;

                                if (damage != 0)
                                {
                                    sb.targetPosition = pForTarget;
                                    sb.pendingDamage = damage;
                                    sb.hasBeenShot = true;
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            foreach (EnemyDisplayTrainingRobot sb in enemyDMTrainingRobot)
            {
                if (isAliveToggle(sb.isAlive, isAliveSwitch) & sb.EDMBase.currentClip.baseImageName != null & sb.positionType == positionType)
                {
                    foreach (TextureData t in myCurrentTextures)
                    {
                        //only test uncompressed bit array data
                        if ((sb.EDMBase.currentClip.myTextureMapName == t.textureName) & t.isCompressed == false)
                        {

                            testRectangle = spriteRDM.getSpriteRectangle(sb.EDMBase.currentClip.myTextureMapName, sb.EDMBase.currentClip.baseImageName, sb.EDMBase.currentStateData.currentFrame);
                            if (testFiredAtSpecific(p, sb.EDMBase.basePosition, sb.EDMBase.currentClip.origin, testRectangle, t))
                            {
                                if (removeExamID)
                                {
                                    sb.examId = -1;
                                    examId = sb.examId;
                                }
                                else
                                    examId = sb.examId;

                                if (damage != 0)
                                {
                                    sb.targetPosition = pForTarget;
                                    sb.pendingDamage = damage;
                                    sb.hasBeenShot = true;
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            foreach (EnemyDisplayManagerLowerLevel sb in enemyDMLowerLevel)
            {
                if (isAliveToggle(sb.isAlive, isAliveSwitch) & sb.EDMBase.currentClip.baseImageName != null & sb.positionType == positionType)
                {
                    foreach (TextureData t in myCurrentTextures)
                    {
                        //only test uncompressed bit array data
                        if ((sb.EDMBase.currentClip.myTextureMapName == t.textureName) & t.isCompressed == false)
                        {
                            
                            testRectangle = spriteRDM.getSpriteRectangle(sb.EDMBase.currentClip.myTextureMapName, sb.EDMBase.currentClip.baseImageName, sb.EDMBase.currentStateData.currentFrame);
                            if (testFiredAtSpecific(p, sb.EDMBase.basePosition, sb.EDMBase.currentClip.origin, testRectangle, t))
                            {
                                if (removeExamID)
                                {
                                    sb.examId = -1;
                                    examId = sb.examId;
                                }
                                else
                                    examId = sb.examId;

                                if (damage != 0)
                                {
                                    sb.targetPosition = pForTarget;
                                    sb.pendingDamage = damage;
                                    sb.hasBeenShot = true;
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        //test actual collision of objects
        //collision detection based on XNA collision detection code
        private Rectangle r = Rectangle.Empty;
        private Color[] retrievedColor = new Color[1];

        //match pixel comparison to active rectangle
        private static bool IntersectPixels(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB, Color[] dataB)
        {
            // Scans only the overlap of the two rectangles and returns true at the first pixel
            // where both colours have nonzero alpha; an empty overlap skips the loops and gives
            // false. Each array holds its rectangle's pixels row by row. Example: A at (0,0) and B
            // at (2,2), both 4 by 4, overlap in x 2 to 3 and y 2 to 3. Pixel (3,2) is A index 3 +
            // 2*4 = 11 and B index 1 + 0*4 = 1.
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    Color colorA = dataA[(x - rectangleA.Left) +
                                         (y - rectangleA.Top) * rectangleA.Width];
                    Color colorB = dataB[(x - rectangleB.Left) +
                                         (y - rectangleB.Top) * rectangleB.Width];

                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// r is a copy that shadows the field of the same name, and only its size is used. The box
        /// is placed with its top-left at the given position: for an enemy, where its frame is
        /// drawn, basePosition less the origin.
        /// </summary>
        private bool TestForHitNonAlphaValueOnTexture(Point p, Vector2 basePosition, Rectangle r)
        {
            r.X = (int)basePosition.X;
            r.Y = (int)basePosition.Y;

            // Contains includes the left and top edges but not the right and bottom ones, so a
            // point at r.X + r.Width misses.
            return r.Contains(p);  
        }

        //set instance with new goals, moveTo etc 
        public void setEnemyInstanceGoal(int enemyType, int instanceId, bool isOn, goalEnum goal, Vector2 moveToPosition)
        {
            // Type codes outside 1 to 4 change nothing. An instance matches only when its isOn
            // equals the isOn argument. The wave AI passes false, so only a switched-off instance
            // is given the goal and then switched on, while an already-on instance with that id is
            // left as it is. Every match in the chosen list is updated, not just the first.
            switch (enemyType)
            {
                //blueTwoLevel
                case 1:
                    foreach (EnemyDisplayManagerBlueTwoLevels sb in enemyDMSoldiersBlue)
                    {
                        if (sb.isOn == isOn & sb.instanceId == instanceId)
                        {
                            sb.goal = goal;
                            sb.moveToLocation = moveToPosition;
                            if (!isOn) sb.isOn = true;
                        }
                    }
                    break;
                //blue Corridor
                case 2:
                    foreach (EnemyDisplayManagerBlueCorridorA sb in enemyDMBlueCorridorA)
                    {
                        if (sb.isOn == isOn & sb.instanceId == instanceId)
                        {
                            sb.goal = goal;
                            sb.moveToLocation = moveToPosition;
                            if (!isOn) sb.isOn = true;
                        }
                    }
                    break;
                case 3:
                    foreach (EnemyDisplayTrainingRobot sb in enemyDMTrainingRobot)
                    {
                        if (sb.isOn == isOn & sb.instanceId == instanceId)
                        {
                            sb.goal = goal;
                            sb.moveToLocation = moveToPosition;
                            if (!isOn) sb.isOn = true;
                        }
                    }
                    break;
                case 4:
                    foreach (EnemyDisplayManagerLowerLevel sb in enemyDMLowerLevel)
                    {
                        if (sb.isOn == isOn & sb.instanceId == instanceId)
                        {
                            sb.goal = goal;
                            sb.moveToLocation = moveToPosition;
                            if (!isOn) sb.isOn = true;
                        }
                    }
                    break;
            }
        }

        //change state of enemy instance
        public void changeState(int enemyType, int instanceId,SpriteDisplayDataManager spriteDM, GameTime gameTime, HeroStatusData heroStatus, damageData heroDamage, SoundEffectsManager soundEM)
        {
            // Every switched-on instance of the type with that id gets its state update, alive or
            // not. Only alive ones have their hero damage moved into heroDamage, and only alive
            // corridor enemies pass their variable on. Moved amounts add up while the damage type
            // is overwritten by the last one, and each instance's own amount is reset so it is
            // only moved once. Off instances and unknown codes are skipped.
            switch (enemyType)
            {
                //blueTwoLevel
                case 1:
                    foreach (EnemyDisplayManagerBlueTwoLevels sb in enemyDMSoldiersBlue)
                    {
                        if (sb.isOn & sb.isAlive & sb.instanceId == instanceId)
                        {
                            sb.changeStateRobotA(spriteDM, heroStatus, gameTime, soundEM);
                            if (sb.heroDamage.amount != 0)
                            {
                                heroDamage.amount += sb.heroDamage.amount;
                                heroDamage.type = sb.heroDamage.type;
                                sb.heroDamage.amount = 0;
                                sb.heroDamage.type = damageTypeEnum.NA;
                            }
                        }
                        else if (sb.isOn & sb.instanceId == instanceId) sb.changeStateRobotA(spriteDM, heroStatus, gameTime, soundEM);
                    }
                    break;
                //blue Corridor A
                case 2:
                    foreach (EnemyDisplayManagerBlueCorridorA sb in enemyDMBlueCorridorA)
                    {
                        if (sb.isOn & sb.isAlive & sb.instanceId == instanceId)
                        {
                            sb.changeStateRobotA(spriteDM, heroStatus, gameTime, soundEM);
                            // Added on every update in which passVariable is not "None", so
                            // variables can hold repeats of the same name.
                            if (sb.passVariable != "None") variables.Add(sb.passVariable);
                            if (sb.heroDamage.amount != 0)
                            {
                                heroDamage.amount += sb.heroDamage.amount;
                                heroDamage.type = sb.heroDamage.type;
                                sb.heroDamage.amount = 0;
                                sb.heroDamage.type = damageTypeEnum.NA;
                            }
                        }
                        else if (sb.isOn & sb.instanceId == instanceId) sb.changeStateRobotA(spriteDM, heroStatus, gameTime, soundEM);
                    }
                    break;
                //blue training A
                case 3:
                    foreach (EnemyDisplayTrainingRobot sb in enemyDMTrainingRobot)
                    {
                        if (sb.isOn & sb.isAlive & sb.instanceId == instanceId)
                        {
                            sb.changeStateRobotA(spriteDM, heroStatus, gameTime, soundEM);
                            if (sb.heroDamage.amount != 0)
                            {
                                heroDamage.amount += sb.heroDamage.amount;
                                heroDamage.type = sb.heroDamage.type;
                                sb.heroDamage.amount = 0;
                                sb.heroDamage.type = damageTypeEnum.NA;
                            }
                        }
                        else if (sb.isOn & sb.instanceId == instanceId) sb.changeStateRobotA(spriteDM, heroStatus, gameTime, soundEM);
                    }
                    break;
                //blue lowerLevel Soldier
                case 4:
                    foreach (EnemyDisplayManagerLowerLevel sb in enemyDMLowerLevel)
                    {
                        if (sb.isOn & sb.isAlive & sb.instanceId == instanceId)
                        {
                            // Lower-level enemies choose the soldier or robot update by isRobot,
                            // and the dead branch below makes the same choice.
                            if (!sb.isRobot)
                                sb.changeStateSoldier(spriteDM, heroStatus, gameTime, soundEM);
                            else
                                sb.changeStateRobot(spriteDM, heroStatus, gameTime, soundEM);
                            if (sb.heroDamage.amount != 0)
                            {
                                heroDamage.amount += sb.heroDamage.amount;
                                heroDamage.type = sb.heroDamage.type;
                                sb.heroDamage.amount = 0;
                                sb.heroDamage.type = damageTypeEnum.NA;
                            }
                        }
                        else if (sb.isOn & sb.instanceId == instanceId)
                        {
                            if (!sb.isRobot)
                                sb.changeStateSoldier(spriteDM, heroStatus, gameTime, soundEM);
                            else
                                sb.changeStateRobot(spriteDM, heroStatus, gameTime, soundEM);
                        }
                    }
                    break;
            }
        }
    }
}

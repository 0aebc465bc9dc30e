/*
 * Holds the data for one background state: its base type and clip, lists of extra clips to play
 * and of rectangles that can be hit, examine and variable-action links, sound names, snapping and
 * damage flags, animation frame counters and damage effect settings. Everything is a public field
 * with a default, so callers read and write it directly. The only method, addTargetRectable, wraps
 * a rectangle and a target type into a targetRectangles entry and appends it to
 * targetHitRectangles.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace GenericActionGameDisplay
{
    public class BGStateData
    {
        #region embedded class

        /// <summary>
        /// rectangles that can be hit when shot.
        /// </summary>
        public class targetRectangles
        {
            #region enum type
            /// <summary>
            /// Category of a hit rectangle; defaultTargetType further down starts at BasicMetal.
            /// </summary>
            public enum targetTypeEnum
            {
                BasicMetal,
                BasicGlass,
                DamageSpecial,
                NA
            }
            #endregion

            #region properties
            /// <summary>
            /// Area that counts as a hit, held as a value-type Rectangle.
            /// </summary>
            public Rectangle rect { get; set; }
            public targetTypeEnum targetType { get; set; }
            #endregion

        }

        /// <summary>
        /// Describes another clip to play alongside this state, with its own frame range, counters
        /// and loop and ping-pong flags, matching the animation fields further down.
        /// </summary>
        public class playOtherClip
        {
            #region properties
            public int clipId { get; set; }
            public int playOnFrame { get; set; }
            public bool isNotPlaying { get; set; }
            public int startFrame { get; set; }
            public int endFrame { get; set; }
            public int currentFrame { get; set; }
            public int counter { get; set; }
            public int pauseCounter { get; set; }
            public bool isFrameAnimated { get; set; }
            public bool isLoop { get; set; }
            public bool isPingPong { get; set; }
            public bool isPingPongDown { get; set; }
            #endregion

        }

        #endregion

        #region member variables
        public BackgroundDisplayManager.baseStateEnum baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
        public int clipId = 0;
        /// <summary>
        /// Both lists are created empty with the object, so callers can add to them without a null
        /// check.
        /// </summary>
        public List<playOtherClip> playOtherClipList = new List<playOtherClip>();
        public List<targetRectangles> targetHitRectangles = new List<targetRectangles>();
        public int examineDataID = -1;
        public string variableAction = "None";
        public int variableActionNextClipId = -1;

        #region sfx
        /// <summary>
        /// Sounds are referred to by name; variableSFX starts as the string "-1" rather than an
        /// empty string.
        /// </summary>
        public string damageSFX = "RicochetReverb";
        public string variableSFX = "-1";
        #endregion

        public bool isActionSnappable = false;
        public bool isExploreSnappable = false;
        public bool isTargetOnlyDamage = false;
        public bool isDefaultDamageClip = false;
        public bool hasDamageAnimation = false;
        public int damageAnimationId = -1;
        public string variablePassedOnExam = "";
        public int defaultDamageTagClipId = -1;

        #region animation member variables
        /// <summary>
        /// Animation state starts displayable but inactive, with every frame and counter at zero
        /// and loop and ping-pong off.
        /// </summary>
        public bool isDisplayAble = true;
        public bool isActive = false;
        public int startFrame = 0;
        public int endFrame = 0;
        public int currentFrame = 0;
        public int counter = 0;
        public int pauseCounter = 0;
        public bool isLoop = false;
        public bool isPingPong = false;
        public bool isPingPongDown = false;
        #endregion

        #region damage member variables
        //when enabled, damage has an effect.  target rectangles (if
        //appropriate) are shown with a constant ping.
        public bool hasDamageEffect = false;
        //the exact position on the screen in which damage takes place
        public Vector2 effectDamagePosition = Vector2.Zero;
        //the depth in which the damage takes place
        public float effectDamageDepth = 0.0f;
        //the enum of the particle effect
        public Game1.StateEffectParticles effectType = Game1.StateEffectParticles.Explosions;
        /// <summary>
        /// Default target category, kept separately from the per-rectangle types in
        /// targetHitRectangles.
        /// </summary>
        public targetRectangles.targetTypeEnum defaultTargetType = targetRectangles.targetTypeEnum.BasicMetal;
        public Vector2 targetPosition = Vector2.Zero;
        /// <summary>
        /// Damage bookkeeping starts at zero or false, and damagedNextClipId starts at clip 0.
        /// </summary>
        public int pendingDamage = 0;
        public bool hasBeenShot = false;
        public int damageThreshHold = 0;        
        public int damagedNextClipId = 0;


        #endregion

        #endregion

        #region functions

        /// <summary>
        /// Builds a new targetRectangles from r and type and appends it to targetHitRectangles;
        /// List.Add does not check for duplicates, so equal rectangles are all kept.
        /// </summary>
        public void addTargetRectable(Rectangle r, targetRectangles.targetTypeEnum type, Vector2 basePosition)
        {
            targetRectangles t = new targetRectangles();
            t.rect = r;
            t.targetType = type;
            targetHitRectangles.Add(t);
        }

        #endregion
    }
}

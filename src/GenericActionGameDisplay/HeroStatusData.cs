/*
 * Holds one hero's per-frame status: the current action, positions, cover, shield and health
 * display flags, what the hero may do, and two vibration strengths. The two methods derive answers
 * from these fields.
 */
using Microsoft.Xna.Framework;

namespace GenericActionGameDisplay
{
    public class HeroStatusData
    {
        public enum currentAction
        {
            Waiting,
            Aiming,
            Firing,
            FiredExplore,
            Hiding,
            Moving,
            Prone,
            DuckToCover,
            Cover,
            CoverToAim,
            Searching
        }

        /// <summary>
        /// Starts as Hiding rather than Waiting.
        /// </summary>
        public currentAction currectActionType = currentAction.Hiding;
        public double timeLength = 0;
        public bool isRepeating = false;
        public Vector2 currentPosition = Vector2.Zero;
        public Vector2 targetPosition = Vector2.Zero;
        public bool isInjured = false;
        public bool isCritical = false;
        /// <summary>
        /// -1 means no cover. isCoverForShooting tests this value.
        /// </summary>
        public int coverId = -1;
        public int pendingCoverId = -1;
        public bool isHPDisplayOn = true;
        public bool isShieldDisplayOn = true;
        public int currentShieldLevel = 0;
        public bool canFire = true;
        public bool canTakeCover = true;
        public bool canChargeShield = true;
        public bool isDead = false;
        public float vibrateA = 0;
        public float vibrateB = 0;
        public string trainingSoundPlaying = "";

        /// <summary>
        /// True when either vibration value is positive. Zero or negative values in both mean no
        /// vibration.
        /// </summary>
        public bool doVibration()
        {
            if (vibrateA > 0 || vibrateB > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// True only when the action is Cover, CoverToAim or DuckToCover and coverId is not -1. An
        /// action in that set without a cover id gives false.
        /// </summary>
        public bool isCoverForShooting()
        {
            if (currectActionType == currentAction.Cover ||
                currectActionType == currentAction.CoverToAim ||
                currectActionType == currentAction.DuckToCover)
            {
                if (coverId != -1)
                    return true;
            }
            return false;
        }
    }
}

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace GenericActionGameDisplay
{
    /// <summary>
    /// One state of an enemy: the clip and frame range it plays, the state that follows, the states
    /// it turns to when it dies, is dizzy, loses its shield or fires, and its hit areas.
    /// </summary>
    public class EnemyStateData
    {
        public class targetRectangles
        {
            public enum targetType { NA, Head, Chest }

            public Rectangle rect { get; set; }
            public targetType target { get; set; }
        }

        public int stateId = 0;
        public int clipId = 0;
        public int nextStateId = -1;
        public int deathStateId = -1;
        public int dizzyStateId = -1;
        public int shieldDownStateId = -1;
        public int fireShotId = -1;

        public int startFrame = 0;
        public int endFrame = 0;
        public int currentFrame = 0;
        public bool isLoop = false;
        public bool isPingPong = false;
        public bool isPingPongDown = false;
        public bool isReverseFrame = false;

        public TimeSpan displayTime = TimeSpan.FromMilliseconds(66);
        public double frameProgress = 0;
        public int waitCounter = 0;

        public List<targetRectangles> targetHitRectangles = new List<targetRectangles>();
    }
}

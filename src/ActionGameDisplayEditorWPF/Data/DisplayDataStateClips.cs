/*
 * Holds the settings for one state clip as public fields: a position override, start frame, clip
 * id, a not-playing flag and a hold frame count.
 */
using Microsoft.Xna.Framework;

namespace ActionGameDisplayEditorWPF.Data
{
    public class DisplayDataStateClips
    {
        #region member variables
        public Vector2 overRidePosition = Vector2.Zero;
        public int startTimeFrame = 0;
        public int clipId = 0;
        public bool notPlaying = false;
        public int holdFrames = 0;
        #endregion

    }
}

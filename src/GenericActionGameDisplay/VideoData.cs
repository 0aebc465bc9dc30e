/*
 * Holds one video's settings: its numeric id, how it plays (one VideoPlayType value), its physical
 * file name and whether it repeats. It has no behavior.
 */
namespace GenericActionGameDisplay
{
    public class VideoData
    {
        public int videoId = 0;
        public VideoPlayType videoPlayType = VideoPlayType.Normal;
        public string videoNamePhysical = "";
        public bool repeatPlay = false;

        public enum VideoPlayType
        {
            Normal,
            PauseEnd,
            Background,
            Loop,
            ShowStatus,
            ConversationPause,
            Death
        }
    }
}

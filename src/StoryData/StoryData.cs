/*
 * Describes one story step with an id, title and type, linked ids, the hero's scale and base
 * position, and texture, death video and loop ids that default to -1.
 */
using System;
using Microsoft.Xna.Framework;

namespace StoryData
{
    public class StoryData
    {
        public int storyId = 0;
        public string storyTitle = "";

        public enum storyDataTypeEnum { Video, Action, Explore, CheckPoint, Conversation, QuitGame }
        public storyDataTypeEnum storyType = storyDataTypeEnum.Video;

        public int refId = 0;
        public int nextId = 0;
        public float heroScale = 1.0f;
        public Vector2 heroBasePosition = new Vector2(608, 294);

        public int textureLoadId = -1;
        public int deathVideoId = -1;
        public int loopId = -1;
    }
}

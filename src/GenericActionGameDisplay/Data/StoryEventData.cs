/*
 * Holds one story event: its story id, whether it is a text or a video message, a reference id, a
 * default flag, an optional two-id condition and whether it has been activated.
 */
namespace GenericActionGameDisplay.Data
{
    public class StoryEventData
    {
        #region enum type
        public enum eventTypeEnum
        {
            MessageTxt,
            MessageVideo
        }
        #endregion

        #region properties
        public int storyId = 0;
        public eventTypeEnum eventType = eventTypeEnum.MessageTxt;
        public int refId = -1;
        public bool isDefault = false;
        public bool hasCondition = false;
        public int conditionIdA = -1;
        public int conditionIdB = -1;
        public bool hasBeenActivated = false;
        #endregion


    }
}

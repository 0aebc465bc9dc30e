/*
 * Holds one message's sender, status, date, text and list of candidate replies, and records which
 * reply was chosen. selectReply marks a reply as selected, and getReplyText then returns the text
 * of the first selected reply, so a reply is selected before its text is read. getReplyById
 * returns the matching reply, or a new placeholder with id -1 instead of null.
 */
using System.Collections.Generic;
using System.Linq;

namespace GenericActionGameDisplay.Data
{
    /// <summary>
    /// Container for data about a message and its possible replies
    /// </summary>
    public class MessageData
    {
        public enum from
        {
            Niles,
            Sterling,
            Admin,
            Warrenn
        }

        public enum messageStatus
        {
            New,
            Read,
            Reply
        }

        public class replyMessage
        {
            private int rId;
            private string rText;
            public int replyId
            {
                get { return rId; }
                set { rId = value; }
            }
            public string text
            {
                get { return rText; }
                set { rText = value; }
            }
            /// <summary>
            /// Set only by selectReply and never cleared here, so more than one reply can end up
            /// selected.
            /// </summary>
            public bool hasBeenSelected = false;
        }

        public int id;
        public from sentFrom = from.Sterling;
        public messageStatus status = messageStatus.New;
        public List<replyMessage> replyList = new List<replyMessage>(); 
        public string dateText;
        public string message;
        public int order = 0;

        public replyMessage getReplyById(int id)
        {
            foreach (replyMessage rm in replyList)
            {
                if (rm.replyId == id)
                {
                    return rm;
                }
            }
            // The placeholder is not added to replyList, so a miss shows only as replyId -1.
            replyMessage errReply = new replyMessage();
            errReply.replyId = -1;
            return errReply;
        }

        public string getReplyText()
        {
            foreach (replyMessage rm in replyList)
            {
                if (rm.hasBeenSelected)
                {
                    return rm.text;
                }
            }
            // Returned when no reply is selected, including when replyList is empty.
            return "NOTFOUND";
        }

        public void selectReply(int id)
        {
            foreach (replyMessage rm in replyList)
            {
                if (rm.replyId == id)
                {
                    // Only the first reply with this id is marked; an unknown id changes nothing.
                    rm.hasBeenSelected = true;
                    return;
                }
            }
        }
    }
}

/*
 * Holds the persistent state of one playthrough: hero armour and gun values, batteries, player
 * messages, event flags, and the data entries collected by examining objects. Each collected entry
 * is a userDataCollected keyed by exam id that holds the fragments found so far. getDataFragCount
 * condenses an entry into the tally that SearchResultData.addResults uses to choose its branch.
 * addDataFrag and addUnqiueFrag grow entries, and dataUnlocked derives gun and display perks from
 * the unlocked ones. Lookups scan the lists linearly and report absence with 0, -1 or a sentinel
 * object instead of null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using GenericActionGameDisplay;
using GenericActionGameDisplay.Data;

namespace StoryData
{
    public class CoreSaveData
    {

        public int currentStory = 0;
        public heroArmourType heroArmour = heroArmourType.Basic;
        public bool reduceBlasterCost = false;

        public List<int> dataFragmentList = new List<int>();

        public int currentGunDmg = 20;
        public int currentGunEU = 20;

        public bool canDisplayBlaster = false;
        public bool canDisplayBattery = false;


        public List<BatteryData> batteryInventory = new List<BatteryData>();
        public BatteryData currentBattery = new BatteryData();

        

        public int mapId = -1;

        public TimeSpan joyStickLag = TimeSpan.FromMilliseconds(120);

        public List<MessageData> playerMessageData = new List<MessageData>();

        #region "data collected and faber messages"

        public enum gameDifficultySetting { Easy, Normal, Hard }

        /// <summary>
        /// Data ids whose collected fragments count the enemies a room puts in its scene.
        /// </summary>
        public static class validValues
        {
            public const int EnemiesInScene_1 = 1;
            public const int EnemiesInScene_2 = 2;
            public const int EnemiesInScene_3 = 3;
            public const int EnemiesInScene_6 = 6;
            public const int EnemiesInScene_8 = 8;
        }


        /// <summary>
        /// One collected data entry. addDataFrag creates Frag entries locked, so their fragments
        /// accumulate, and creates Single entries already unlocked.
        /// </summary>
        public class userDataCollected
        {

            public string dataName { get; set; }
            public int dataId { get; set; }
            public int examId { get; set; }

            public bool isUnlocked = false;
            public enum typeEnum { Frag, Single}
            public typeEnum type { get; set;}

            public List<DataFragmentData> fragmentList = new List<DataFragmentData>(); 

        }

        public List<userDataCollected> dataList = new List<userDataCollected>();
        public gameDifficultySetting difficulty = gameDifficultySetting.Normal;

        /// <summary>
        /// Tally read by addResults: 0 when no entry exists, the fragment count while a Frag entry
        /// is locked, 4 once a Frag entry is unlocked, and 5 for a Single entry. Exam id 106 is
        /// looked up as 100, so both ids share one entry.
        /// </summary>
        public int getDataFragCount(int examId)
        {
            if (examId == 106) examId = 100;

            foreach (userDataCollected udc in dataList)
                if (udc.examId == examId)
                {
                    if ((udc.type == userDataCollected.typeEnum.Frag) & (!udc.isUnlocked)) return (from u in udc.fragmentList select u).Count();
                    if ((udc.type == userDataCollected.typeEnum.Single)) return 5;
                    if ((udc.type == userDataCollected.typeEnum.Frag) & (udc.isUnlocked)) return 4;

                }

            return 0;

        }

        /// <summary>
        /// select is a 1-based position among the unlocked entries in list order; with unlocked
        /// entries A then B, select 2 yields the unlockRefId of B's first fragment. An unlocked
        /// entry with no fragments still counts but yields nothing, so the call then returns -1.
        /// </summary>
        public int getDataRefIdBySelectCount(int select)
        {
            int count = 0;
            foreach (userDataCollected udc in dataList)
            {
                if (udc.isUnlocked)
                {
                    count++;
                    if (count == select)
                    {
                        foreach (DataFragmentData d in udc.fragmentList)
                            return d.unlockRefId;

                    }
                }
                
            }
            return -1;
        }

        /// <summary>
        /// Returns the unlockRefId of the first fragment in the first entry with this exam id that
        /// holds any fragment, or -1. Unlike getDataFragCount, this method does not map 106 to 100.
        /// </summary>
        public int getDataRefIdByExamId(int id)
        {
            foreach (userDataCollected udc in dataList)
            {
                if (udc.examId == id)
                {
                    foreach (DataFragmentData d in udc.fragmentList)
                        return d.unlockRefId;

                }

            }
            return -1;
        }



        /// <summary>
        /// With the perk set, the energy cost is three quarters of the damage, so 20 gives 15.
        /// Convert.ToInt32 rounds halves to the even neighbour, so a damage of 30 gives 22.5 and
        /// then 22.
        /// </summary>
        public void adjustedGunEU()
        {
            if (reduceBlasterCost)
            {
                currentGunEU = Convert.ToInt32(currentGunDmg * 0.75f);
            }
            else
                currentGunEU = currentGunDmg;
        }



        /// <summary>
        /// Matches on dataId rather than exam id and returns that entry's fragment count, or 0 when
        /// no entry matches.
        /// </summary>
        public int getDataCountById(int id)
        {
            int count=0;
            foreach (userDataCollected udc in dataList)
            {
                if (udc.dataId == id)
                    return (from u in udc.fragmentList select u).Count();
            }
            
            return count;

        }


        /// <summary>
        /// Tries up to ten candidate ids, starting at randomNumber and stepping up, wrapping to 1
        /// once past max. It returns the first id not among the entry's fragments. With max 3, a
        /// start of 2 and fragments 2 and 3 held, it tries 2, then 3, then 1, and returns 1. A
        /// start above max is tried as it is before any wrap. With no entry for the exam id,
        /// randomNumber comes back unchanged.
        /// </summary>
        public int getRandomDataFragNotUsed(int examId, int randomNumber, int max)
        {
            int loop = 0;
            bool isValid=true;


            if (examId == 106) examId = 100;

            foreach (userDataCollected udc in dataList)
                if (udc.examId == examId)
                {
                    while (loop < 10)
                    {
                        loop++;
                        isValid = true;
                        foreach (DataFragmentData d in udc.fragmentList)
                        {
                            if (d.fragmentId == randomNumber)
                            {
                                isValid=false;
                                break;
                            }
                        }

                        if (isValid) return randomNumber;

                        randomNumber++;
                        if (randomNumber > max) randomNumber = 1;
                    }
                    return -1;
                }

            return randomNumber;

        }

        

        /// <summary>
        /// Recomputes reduceBlasterCost from scratch on each call, so it follows the entries
        /// currently unlocked, while canDisplayBlaster is only ever turned on here.
        /// </summary>
        public void dataUnlocked()
        {
            reduceBlasterCost = false;
            foreach (userDataCollected udc in dataList)
            {
                if (udc.isUnlocked)
                {
                    if (udc.dataId == 10) reduceBlasterCost = true;
                    if (udc.dataId == 12) canDisplayBlaster = true;
                    
                }
            }
        }


        /// <summary>
        /// A tally of 0 creates a new entry from the data object: data type Data becomes a locked
        /// Frag entry, and any other type becomes a Single entry that is unlocked at once.
        /// Otherwise the fragment is appended to the first entry with the same dataId, without the
        /// fragmentId comparison that addUnqiueFrag makes.
        /// </summary>
        public void addDataFrag(GenericActionGameDisplay.Data.DisplayDataMasterCollection.dataObjects dataObj, DataFragmentData frag)
        {
            if (getDataFragCount(dataObj.examId) == 0)
            {
                userDataCollected udc = new userDataCollected();
                udc.dataName = dataObj.dataName;
                udc.dataId = dataObj.dataId;
                udc.examId = dataObj.examId;
                if (dataObj.dataType == DisplayDataMasterCollection.dataObjects.dataTypeEnum.Data) udc.type = userDataCollected.typeEnum.Frag;
                else
                {
                    udc.type = userDataCollected.typeEnum.Single;
                    udc.isUnlocked = true;
                }

                udc.fragmentList.Add(frag);

                dataList.Add(udc);
                return;
            }
            
            foreach (userDataCollected udc in dataList)
            {
                if (udc.dataId == dataObj.dataId)
                {
                    udc.fragmentList.Add(frag);
                    break;
                }

            }
            

        }

        /// <summary>
        /// Adds the fragment only when no entry with this exam id already holds a fragment with the
        /// same fragmentId, and then only to the first such entry. With no matching entry, nothing
        /// is added.
        /// </summary>
        public void addUnqiueFrag(DataFragmentData frag, int examId)
        {
            bool isUnique = true;
            foreach (userDataCollected udc in dataList)
            {
                if (udc.examId == examId)
                {
                    foreach (DataFragmentData d in udc.fragmentList)
                        if (frag.fragmentId == d.fragmentId)
                        {
                            isUnique=false;
                            break;
                        }
                }
            }

            if (isUnique)
            {

                foreach (userDataCollected udc in dataList)
                {
                    if (udc.examId == examId)
                    {
                        udc.fragmentList.Add(frag);
                        break;
                    }
                }
            }
            
        }




        /// <summary>
        /// Number of unlocked entries, Single entries included.
        /// </summary>
        public int hasData()
        {
            int count = 0;
            foreach (userDataCollected udc in dataList)
                if (udc.isUnlocked) count++;

            return count;
        }

        /// <summary>
        /// Total fragments held in Frag entries that are still locked; fragments of unlocked
        /// entries are not counted.
        /// </summary>
        public int hasDataFragments()
        {
            int count=0;
            foreach (userDataCollected udc in dataList)
                if((!udc.isUnlocked) & (udc.type == userDataCollected.typeEnum.Frag))
                {
                    foreach (DataFragmentData d in udc.fragmentList)
                        count++;
                }

                return count;

        }

        #endregion


        #region "Battery Stuff"

        public int getNumberOfBatteries()
        {
            return (from b in batteryInventory select b).Count();

        }

        #endregion

        #region "Messages"

        /// <summary>
        /// A missing id yields a new MessageData with id -1 that is not added to the list, so
        /// callers test the id rather than null.
        /// </summary>
        public MessageData getMessageById(int id)
        {
            foreach (MessageData md in playerMessageData)
                if (md.id == id) return md;

            MessageData m = new MessageData();
            m.id = -1;

            return m;
        }


        public int maxMessageOrder()
        {
            int max=0;

            foreach (MessageData md in playerMessageData)
                if (md.order > max) max = md.order;

            return max;

        }

        /// <summary>
        /// New messages go to the front: every existing order goes up by one and the new message
        /// takes 1. When messages are added only this way, orders run from 1 to n, so
        /// maxMessageOrder equals the message count.
        /// </summary>
        public void addNewMessage(MessageData message)
        {
            foreach (MessageData md in playerMessageData)
                md.order++;

            message.order = 1;
            playerMessageData.Add(message);
        }

        #endregion


        #region "ListStuff"

        /// <summary>
        /// Keeps a reference to the stored battery object; an unknown position leaves
        /// currentBattery unchanged.
        /// </summary>
        public void makeBatteryCurrent(int positionId)
        {
            foreach (BatteryData battery in batteryInventory)
            {
                if (battery.inventoryPosition == positionId)
                {
                    currentBattery = battery;
                    break;
                }
            }
        }

        /// <summary>
        /// The event test runs before the add, so it fires when exactly one battery is already
        /// held. A battery at the same inventoryPosition is then replaced. The break is needed
        /// because removing from a list inside its foreach would throw on the next step.
        /// </summary>
        public void addBatteryToInventory(BatteryData newbattery)
        {

            if ((from b in batteryInventory select b).Count() == 1)
            {
                newEvent = true;
                newEventType = "Battery";
                canDisplayBattery = true;     // when adding first battery, want to display it
            }

            foreach (BatteryData battery in batteryInventory)
                if (battery.inventoryPosition == newbattery.inventoryPosition)
                {
                    batteryInventory.Remove(battery);
                    break;
                }

            batteryInventory.Add(newbattery);

        }



        /// <summary>
        /// One-shot event: addBatteryToInventory sets both fields, and getEvent reads them and
        /// clears them together.
        /// </summary>
        public bool newEvent = false;
        private string newEventType = "";

        /// <summary>
        /// Returns the pending event type and resets both fields, so a second call returns "" until
        /// a new event is raised.
        /// </summary>
        public string getEvent()
        {
            newEvent = false;
            
            string val = newEventType;

            newEventType = "";

            return val;

        }



        #endregion

        public bool switchMusic = false;

        public enum heroArmourType { Basic, Hev }


        public System.Collections.Generic.List<string> variableListHolding = new List<string>();
        public System.Collections.Generic.List<string> inventoryListHolding = new List<string>();
    }
}

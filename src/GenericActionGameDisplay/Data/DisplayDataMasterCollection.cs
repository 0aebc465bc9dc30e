/*
 * Holds the game's content tables and the lookups over them. These cover conversation scripts
 * loaded through FileIO, per-room examine entries chosen from the player's flags and inventory,
 * text messages and the story events that trigger them, data-fragment puzzles padded with random
 * filler, and video and texture clip lookups. loadConversationData fills sampleData, and
 * getCurrentConversation and getNextConversation walk its scenes into currentConversationData.
 * addExamineData rebuilds examineData on each call, and getExamineDataByID reads it. checkForEvent
 * finds something only after addMessageData and addStoryEventData have filled their lists; on a
 * match it posts the message to CoreSaveData and records currentEventType and eventId. Lookups
 * that find nothing return a default object or value rather than null.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using ParticlesSettings;
using StoryData;

namespace GenericActionGameDisplay.Data
{    
    /// <summary>
    /// All state lives in fields that start as empty collections or new default objects. Nothing is
    /// loaded at construction, so the load and add methods must run before the matching lookups
    /// return real data.
    /// </summary>
    public class DisplayDataMasterCollection
    {
        /// <summary>
        /// Texture clips grouped per texture; changeClipPositionOffset walks it to move clips by
        /// their unique id.
        /// </summary>
        public DisplayLibrary displayLibrary = new DisplayLibrary();
        /// <summary>
        /// Searched by getVideoByRef; within this class it is only read, never filled.
        /// </summary>
        public List<VideoData> myVideoRefList = new List<VideoData>();
        /// <summary>
        /// Replaced as a whole by loadConversationData; its myStoryList is the scene list that
        /// getCurrentConversation searches. It starts as a new instance, so the reference is not
        /// null before the first load.
        /// </summary>
        public SampleData sampleData = new SampleData();
        /// <summary>
        /// Loader used only by loadConversationData: each call passes a script name and the
        /// returned SampleData replaces sampleData.
        /// </summary>
        FileIO myFileIO = new FileIO();
        /// <summary>
        /// Rebuilt for one room at a time by addExamineData and searched by ExamId in
        /// getExamineDataByID. ExamIds repeat across rooms, and in room 117 one id can be added
        /// twice; in that case the entry added first is the one found.
        /// </summary>
        public List<ExamineData> examineData = new List<ExamineData>();
        public List<PowerData> powerDataList = new List<PowerData>();
        /// <summary>
        /// Filled by addMessageData and searched by id in getMessageById and checkCondition.
        /// Calling addMessageData twice appends a second copy of every message, and lookups then
        /// return the first copy.
        /// </summary>
        public List<MessageData> messageData = new List<MessageData>();
        /// <summary>
        /// Story-to-message triggers, scanned in list order by checkForEvent and filled through
        /// addStoryEventSimple.
        /// </summary>
        public List<StoryEventData> storyEvents = new List<StoryEventData>();
        /// <summary>
        /// One summary entry per data file, linking a dataId to the examine id it is found under.
        /// It is read by getExamDataTypeById and reset by addDataFragmentDataForSearches.
        /// </summary>
        public List<dataObjects> dataHighLevelList = new List<dataObjects>();
        /// <summary>
        /// Individual slices of each data file, grouped by dataId; a three-slice file has slices A,
        /// B and C with fragmentId and correctOrder 1 to 3.
        /// </summary>
        public List<DataFragmentData> dataFragList = new List<DataFragmentData>();

        /// <summary>
        /// currentEventType and eventId work as a pair: None with -1 until addMessageEvent sets
        /// MessageTxt and a message id. Nothing in this class sets them back to None.
        /// </summary>
        public eventType currentEventType = eventType.None;
        public int eventId = -1;

        /// <summary>
        /// The scene the conversation is on; getCurrentConversation points it at a matching element
        /// of sampleData.myStoryList. It starts as an empty StoryData, so it is not null before the
        /// first lookup.
        /// </summary>
        public StoryData.StoryData currentConversationData = new StoryData.StoryData();

        /// <summary>
        /// Maps a script reference id to the conversation file to load and applies that script's
        /// side effects at the same time. Some ids also add a permanent story flag to
        /// myVariablesPerm, and ids 3 and 5 turn coreSaveData.switchMusic off and on. An id with no
        /// branch, such as 0 or 17, leaves sampleData, the flags and the music setting unchanged,
        /// so the previously loaded script stays in place.
        /// </summary>
        public void loadConversationData(int refId, VariablesPerm myVariablesPerm, CoreSaveData coreSaveData)
        {
            // Each branch tests equality, so ids 13 to 15, placed after the 100s, work the same
            // wherever they sit. Ids 10 and 15 load the same script and add the same flag, so
            // either one reaches the same state. Flags are added here at load time, before any
            // scene of the script is read.
            if (refId == 1) sampleData = myFileIO.loadData("CalypsoIntro");
            else if (refId == 2) sampleData = myFileIO.loadData("TrainingGaurds");
            else if (refId == 3) { sampleData = myFileIO.loadData("TrainingNilesDead"); coreSaveData.switchMusic = false; }
            else if (refId == 4) { sampleData = myFileIO.loadData("ShadowFirstCall"); myVariablesPerm.addVariable("ShadowA"); }
            else if (refId == 5) { sampleData = myFileIO.loadData("ShadowPreExit"); myVariablesPerm.addVariable("NeedTPSMeeting"); coreSaveData.switchMusic = true; }
            else if (refId == 6) { sampleData = myFileIO.loadData("NessaReadingForms"); myVariablesPerm.addVariable("TPSFormA"); }
            else if (refId == 7) { sampleData = myFileIO.loadData("KiosikMeetingNormal"); myVariablesPerm.addVariable("TPSMeetingScheduled"); }
            else if (refId == 8) { sampleData = myFileIO.loadData("KiosikMeetingHack"); myVariablesPerm.addVariable("OPPSecurityDown"); }
            else if (refId == 9) sampleData = myFileIO.loadData("OPP_MeetingRoomNotScheduled");
            else if (refId == 10 ) { sampleData = myFileIO.loadData("OPP_MeetingRoomScheduled"); myVariablesPerm.addVariable("TPSComplete"); }
            else if (refId == 11) sampleData = myFileIO.loadData("CalypsoCircleHall");
            else if (refId == 12) sampleData = myFileIO.loadData("OPP_InsideTransport");
            else if (refId == 16) sampleData = myFileIO.loadData("EndCredits");                        
            
            else if (refId == 100) sampleData = myFileIO.loadData("MainMenu");
            else if (refId == 110) sampleData = myFileIO.loadData("MainMenuTrial");

            else if (refId == 101) sampleData = myFileIO.loadData("DeadA");
            else if (refId == 105) sampleData = myFileIO.loadData("DeadB");
            else if (refId == 106) sampleData = myFileIO.loadData("DeadC");
            else if (refId == 13) { sampleData = myFileIO.loadData("OPP_MeetingRoomNoStamp"); myVariablesPerm.addVariable("TPSNeedStamp"); }
            else if (refId == 14) { sampleData = myFileIO.loadData("IanVisitA"); myVariablesPerm.addVariable("TPSNeedPower"); }
            else if (refId == 15) { sampleData = myFileIO.loadData("OPP_MeetingRoomScheduled"); myVariablesPerm.addVariable("TPSComplete"); }
        }     
        /*** Conversation Methods ***/
        public void getCurrentConversation(int id)
        {
            // Linear search through the loaded scenes for the first one whose sceneId equals id;
            // later scenes with the same id are never reached.
            foreach (StoryData.StoryData item in sampleData.myStoryList)
            {
                if (item.sceneId == id)
                {
                    // If no scene matches, this assignment never runs and currentConversationData
                    // keeps the scene it already held, so an unknown id leaves the conversation
                    // where it was without any error.
                    currentConversationData = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Follows the answer the player picked: it finds that question in the current scene and
        /// jumps to the scene the question names. The question ids come from
        /// currentConversationData, so a scene must already have been set through
        /// getCurrentConversation.
        /// </summary>
        public void getNextConversation(int questionSelected)
        {
            // -1 marks no match. If questionSelected is not among the current scene's questions,
            // getCurrentConversation(-1) runs, and that changes nothing unless some scene has
            // sceneId -1.
            int sceneRef = -1;
            foreach (StoryData.QuestionData item in currentConversationData.questions)
            {
                if (item.id == questionSelected)
                {
                    sceneRef = item.sceneId;
                    break;
                }
            }
            getCurrentConversation(sceneRef);
        }
               
        /**** Examine Data *****/
        public void addExamineData(int roomId, VariablesPerm myVariablesPerm, bool needsHP)
        {
            // Clearing first means examineData holds entries only for the room just asked for. A
            // roomId with no branch below, such as 6 or 113, leaves the list empty, and every
            // getExamineDataByID call then returns the junk default.
            examineData.Clear();            
            // Each room branch registers entries by ExamId, the id later passed to
            // getExamineDataByID. Ids within a room need not be consecutive or added in order,
            // because lookup is by value; room 110, for example, adds id 2 before id 1.
            if (roomId == 1)
            {
                // Room 1: door 1 goes to story 3 with transition video 4, and door 2 is broken and
                // routes through power entry 1. Ids 3, 4, 7 and 8 are blast targets that each set
                // one flag (blasting id 3 sets DoorClose), and ids 5, 6 and 9 are text only.
                addExamDoorOpen(1, "Basic Security Door", "Door leads to the CEO Office", 3, 4, -1);
                addExamDoorBroken(2, "Basic Security Door", "Door leads to exit - broken from blaster shot", 1, 3);
                addExamDoorLocked(3, "Upper Security Door", "Door leads to more soldiers.", "DoorClose", "", "");
                addExamDoorLocked(4, "Locked Security Door", "Door leads to guard station.", "DoorBDamaged", "", "");
                addExamInfoOnly(5, "Locked Security Door", "Door locked and blasted.");
                addExamInfoOnly(6, "Upper Security Door", "Door damaged by blaster.");
                addExamDoorLocked(7, "Bridge Control Mechanism", "Gears hold bridge in place.", "RightPlatformDown", "", "");
                addExamDoorLocked(8, "Bridge Control Mechanism", "Gears hold bridge in place.", "LeftPlatformDown", "", "");
                addExamInfoOnly(9, "Bridge Control Mechanism", "Broken - You cannot repair bridge");
            }
            else if (roomId == 2)
            {
                // Rooms 2 to 4 each offer one open door, to stories 16, 5 and 5. Rooms 2 and 4
                // also add a broken door that routes through power entry 2, and room 3 adds a
                // healing tube that goes to story 3 with video 9.
                addExamDoorOpen(12, "Basic Security Door", "Door leads to an exit via air shuttles", 16, 10, -1);
                addExamDoorBroken(13, "Basic Security Door", "Door leads to exit - broken from blaster shot", 2, 3);
            }
            else if (roomId == 3)
            {
                addHealing(14, "Healing Tube", "Restores health plus relaxes sore muscles!", 3, 9, -1);
                addExamDoorOpen(12, "Basic Security Door", "Door leads to an exit via air shuttles", 5, 10, -1);
            }
            else if (roomId == 4)
            {
                addExamDoorOpen(15, "Basic Security Door", "Door leads to an exit via air shuttles", 5, 11, -1);
                addExamDoorBroken(16, "Basic Security Door", "Door leads to exit - broken from blaster shot", 2, 3);
            }
            else if (roomId == 5)
            {
                // Room 5 repeats ids 3 to 9 from room 1 word for word and adds exits 10 to 12. Its
                // door 1 is the only addExamDoorOpen call here that passes a second transition
                // video (7).
                addExamDoorOpen(1, "Basic Security Door", "Door leads to secure area.", 2, 4, 7);
                addExamDoorBroken(2, "Basic Security Door", "Door leads to secure area - broken from blaster shot", 1, 3);
                addExamDoorLocked(3, "Upper Security Door", "Door leads to more soldiers.", "DoorClose", "", "");
                addExamDoorLocked(4, "Locked Security Door", "Door leads to guard station.", "DoorBDamaged", "", "");
                addExamDoorBroken(12, "Basic Security Door", "Door leads to exit - broken from blaster shot", 2, 3);
                addExamInfoOnly(5, "Locked Security Door", "Door locked and blasted.");
                addExamInfoOnly(6, "Upper Security Door", "Door damaged by blaster.");
                addExamDoorLocked(7, "Bridge Control Mechanism", "Gears hold bridge in place.", "RightPlatformDown", "", "");
                addExamDoorLocked(8, "Bridge Control Mechanism", "Gears hold bridge in place.", "LeftPlatformDown", "", "");
                addExamInfoOnly(9, "Bridge Control Mechanism", "Broken - You cannot repair bridge");
                addExamDoorOpen(10, "Basic Security Door", "Door leads to an exit via air shuttles", 3, 11, -1);
                addExamDoorBroken(11, "Basic Security Door", "Door leads to exit - broken from blaster shot", 2, 3);
            }
            else if (roomId == 16)
            {
                // Room 16 has a single door, into story 17 with video 13.
                addExamDoorOpen(1, "Door to CEO Office", "Door leads to CEO Ian Warrenn", 17, 13, -1);
            }
            else if (roomId == 100)
            {
                // Rooms 100 to 104 form a chain of single doors. Room 100 leads to story 101, 101
                // to story 13, 102 to 103, 103 to 104 and 104 to 105, each with its own transition
                // video.
                addExamDoorOpen(1, "Basic Security Door", "Door leads next training area.", 101, 12, -1);
            }
            else if (roomId == 101)
            {
                addExamDoorOpen(1, "Basic Security Door", "Door leads next training area.", 13, 109, -1);
            }
            else if (roomId == 102)
            {
                addExamDoorOpen(1, "Basic Security Door", "Door leaves the training area.", 103, 112, -1);
            }
            else if (roomId == 103)
            {
                addExamDoorOpen(1, "Basic Security Door", "Door continues path down lower levels of Greywater", 104, 113, -1);
            }
            else if (roomId == 104)
            {
                addExamDoorOpen(1, "Basic Security Door", "Door continues path down lower levels of Greywater", 105, 115, -1);
            }
            else if (roomId == 105)
            {
                // Room 105 has no working door; the vent is the way on, to story 107 with no
                // transition videos (-1 in both slots).
                addExamInfoOnly(1, "Security Door", "Door was damaged in fight and is jammed.");
                addExamDoorOpen(2, "Vent", "????", 107, -1, -1);
            }
            else if (roomId == 110) // OLD POWER PLANT - LOBBY
            {
                // Lobby door 2 leads to story 111 with video 118 once the ShadowA flag is set,
                // which loadConversationData does with script 4. Before that, the door leads to
                // story 119 with video 119.
                if (myVariablesPerm.checkForVariable("ShadowA") == true)
                    addExamDoorOpen(2, "Basic Door", "Leads to Offices / Lobby / Elevator", 111, 118, -1);
                else
                    addExamDoorOpen(2, "Basic Door", "Leads to Offices / Lobby / Elevator", 119, 119, -1);

                // Examining the core jumps straight to story 141 only while the player holds
                // FaberBatteryDepleted and PowerON is not set. With PowerON set it shows a note,
                // and in every other case it shows the default text.
                if ((myVariablesPerm.checkForInventory("FaberBatteryDepleted") == true) &&
                (myVariablesPerm.checkForVariable("PowerON") == false))
                    addExamAutoGoto(1, "Power Core", "Maybe you can drop the battery into the core?", 141, -1, -1);
                else if (myVariablesPerm.checkForVariable("PowerON") == true)
                    addExamInfoOnly(1, "Power Core", "I already activated the core.");
                else
                    addExamInfoOnly(1, "Power Core", "Power Core is not on and it is still really hot");


                // The status display, id 3, changes only its body text depending on PowerON.
                if (myVariablesPerm.checkForVariable("PowerON") == true)
                    addExamInfoOnly(3, "Power Core Status Display", "Power Core was online briefly");
                else
                    addExamInfoOnly(3, "Power Core Status Display", "Power Core has been offline for 10 months.");
            }
            else if (roomId == 111) // OLD POWER PLANT - SHOWER
            {
                // Room 111: two leave-room entries lead to stories 112 and 110. The poster pop-up
                // passes an empty inventory id, unlike the battery pop-up below.
                addExamLeaveRoom(1, "Exit Room", "Changing Room / Showers", 112, 116, -1);
                addExamLeaveRoom(2, "Exit Room", "Old Power Plant - Inactive", 110, 117, -1);
                addExamPopUp(3, "WorkSafePoster", "OPP_PopupCompressed", new Vector2(256, 256), new Vector2(763, 615), "");

                // Battery box id 4 becomes a pop-up carrying the FaberBatteryDepleted id only
                // while TPSNeedPower is set (script 14 adds it) and OPP_ChangeRoomFaber842 is not
                // in inventory. Any other state gives a text entry for the same id.
                if (myVariablesPerm.checkForVariable("TPSNeedPower") == true)
                {                    
                    if (myVariablesPerm.checkForInventory("OPP_ChangeRoomFaber842") == false)
                    {
                        addExamPopUp(4, "FaberBattery.exr", "OPP_PopupCompressed", new Vector2(116, 137), new Vector2(763, 615), "FaberBatteryDepleted");
                    }
                    else
                        addExamInfoOnly(4, "Spent Battery Box", "I already have one of these.");
                }
                else
                    addExamInfoOnly(4, "Spent Battery Box", "Box of used Faber-842 batteries.");

                addExamInfoOnly(5, "Data Fragment", "Corrupted Data Fragment");
            }
            else if (roomId == 112) // OLD POWER PLANT - CHANGING ROOM
            {
                // Room 112: the exits lead to stories 114 and 111. The shower is a usable healing
                // entry, going to story 112 with video 126, only when the caller passes needsHP;
                // this is the only place that parameter is read.
                addExamLeaveRoom(1, "Exit Room", "Lobby / Elevator", 114, 116, -1);
                addExamLeaveRoom(2, "Exit Room", "Old Power Plant - Inactive", 111, 117, -1);
                if (needsHP == true)
                    addHealing(3, "Shower", "Restores health", 112, 126, -1);
                else
                    addExamInfoOnly(3, "Shower", "If injured, a shower can heal wounds.");

                // Key pop-up id 4 is added only while OPP_LockerKeyA is not in inventory. Once it
                // is, this room has no id 4 at all, and getExamineDataByID(4) returns the junk
                // default.
                if (myVariablesPerm.checkForInventory("OPP_LockerKeyA") == false)
                {
                    addExamPopUp(4, "KeyA.exr", "OPP_PopupCompressed", new Vector2(115, 52), new Vector2(763, 615), "OPP_KeyA");
                }

                addExamInfoOnly(5, "Lockers", "Lockers are locked.");
                addExamInfoOnly(6, "Lockers", "Lockers are locked.");

                // This room registers no id 7; id 8 is a pop-up that carries the OPP_Surprise id.
                addExamPopUp(8, "FaberBattery.exr", "OPP_PopupCompressed", new Vector2(117, 137), new Vector2(763, 615), "OPP_Surprise");
            }
            else if (roomId == 114) // Power Execitive Cubicles (250 Watt)
            {
                // Room 114: the exits lead to stories 115 and 112.
                addExamLeaveRoom(1, "Exit Room", "Emergency Exit/Office Space", 115, 116, -1);
                addExamLeaveRoom(2, "Exit Room", "Old Power Plant - Inactive", 112, 117, -1);
                
                // Elevator id 3 is picked by a priority chain. TPSNeedPower is checked first.
                // Next, TPSNeedStamp together with TransferUpgradeA turns it into a broken door
                // routed through power entry 1. TPSNeedStamp alone gives the no-power note, and
                // with none of these flags it is plain text.
                if (myVariablesPerm.checkForVariable("TPSNeedPower") == true)
                {
                    addExamInfoOnly(3, "Excutive Elevator", "I don't need to use this now.");
                }
                else if ((myVariablesPerm.checkForVariable("TPSNeedStamp") == true) &&
                        (myVariablesPerm.checkForVariable("TransferUpgradeA") == true))
                {
                    addExamDoorBroken(3, "Broken Elevator", "Use the energy convertor to power elevator", 1 , 3);
                }
                else if (myVariablesPerm.checkForVariable("TPSNeedStamp") == true)
                {
                    addExamInfoOnly(3, "Excutive Elevator", "No power.  I need to find something to make this work.");
                }
                else
                {
                    addExamInfoOnly(3, "Broken Excutive Elevator", "You don't need to spend time fixing elevators.");
                }

                // The kiosk, id 4, reacts only while NeedTPSMeeting is set, which script 5 adds.
                // The count of collected user ids picks the text: counts 0 to 3 show progress, and
                // any other count, such as 4, jumps straight to story 123.
                if (myVariablesPerm.checkForVariable("NeedTPSMeeting") == true)
                {
                    int opp_countUserIds = myVariablesPerm.countOPP_UserIds();
                    // Holding OPP-PostItADoesBlahba adds a Hack choice, leading to story 124, to
                    // each progress message. Without it the same counts give text only. In both
                    // branches a count outside 0 to 3 gives the same auto-goto.
                    if (myVariablesPerm.checkForInventory("OPP-PostItADoesBlahba") == true)
                    {
                        switch (opp_countUserIds)
                        {
                            case 0:
                                addExamTwoItemsFirstExit2ndGoto(4, "Kiosk", "You need four employee IDs to schedule a meeting", "Hack", 124);
                                break;
                            case 1:
                                addExamTwoItemsFirstExit2ndGoto(4, "Kiosk", "You have 1 of 4 employee IDs to schedule a meeting.", "Hack", 124);
                                break;
                            case 2:
                                addExamTwoItemsFirstExit2ndGoto(4, "Kiosk", "You have 2 of 4 employee IDs to schedule a meeting.", "Hack", 124);
                                break;
                            case 3:
                                addExamTwoItemsFirstExit2ndGoto(4, "Kiosk", "You have 3 of 4 employee IDs to schedule a meeting.", "Hack", 124);
                                break;
                            default:
                                addExamAutoGoto(4, "", "", 123, -1, -1);
                                break;
                        }
                    }
                    else
                    {
                        switch (opp_countUserIds)
                        {
                            case 0:
                                addExamInfoOnly(4, "Kiosk", "You need four employee IDs to schedule a meeting.");
                                break;
                            case 1:
                                addExamInfoOnly(4, "Kiosk", "You have 1 of 4 employee IDs to schedule a meeting.");
                                break;
                            case 2:
                                addExamInfoOnly(4, "Kiosk", "You have 2 of 4 employee IDs to schedule a meeting.");
                                break;
                            case 3:
                                addExamInfoOnly(4, "Kiosk", "You have 3 of 4 employee IDs to schedule a meeting.");
                                break;
                            default:
                                addExamAutoGoto(4, "", "", 123, -1, -1);
                                break;
                        }
                    }

                }
                else
                    addExamInfoOnly(4, "Kiosk", "Boring corporate scheduling kiosk.");

                // Book pop-up id 5 is added in every state of this room, with an empty inventory
                // id.
                addExamPopUp(5, "WarrenBook", "OPP_PopupCompressed", new Vector2(165, 210), new Vector2(763, 615), "");

            }
            else if (roomId == 115)  // Point Star Mdg / Office Space
            {
                // Room 115: exit 1 leads to story 117 and exit 4 to story 114. Exit 2 leads to
                // story 133 once OPPSecurityDown is set (script 8 adds it), and to story 118
                // before that.
                addExamLeaveRoom(1, "Exit Room", "Offices / Cubicles", 117, 125, -1);
                if (myVariablesPerm.checkForVariable("OPPSecurityDown") == true)
                    addExamLeaveRoom(2, "Exit Room", "Emergency Exit", 133, 123, -1);
                else
                    addExamLeaveRoom(2, "Exit Room", "Emergency Exit", 118, 123, -1);

                // Meeting-room exit 3 checks PowerON before TPSMeetingScheduled, so once the power
                // is on it leads to story 126 even with a meeting scheduled. Scheduled alone gives
                // 139, and neither flag gives 125.
                if (myVariablesPerm.checkForVariable("PowerON") == true)
                { 
                    addExamLeaveRoom(3, "Exit Room", "Official meeting room", 126, 127, -1);
                }
                else if (myVariablesPerm.checkForVariable("TPSMeetingScheduled") == true)
                {
                    addExamLeaveRoom(3, "Exit Room", "Official meeting room", 139, 127, -1);
                }
                else
                    addExamLeaveRoom(3, "Exit Room", "Official meeting room", 125, 127, -1);
                    
                addExamLeaveRoom(4, "Exit Room", "Lobby / Old Power Plant", 114, 117, -1);
            }
            else if (roomId == 117)  // Office Space
            {
                // Room 117: exit 1 leads back to story 115.
                addExamLeaveRoom(1, "Exit Room", "Back to hallway.", 115, 121, -1);
                
                // Added Key2
                if (myVariablesPerm.checkForInventory("OPP_LockerKeyB") == false)
                {
                    // The second key pop-up uses ExamId 10, clear of the ids 2 to 8 used below. It
                    // is no longer added once OPP_LockerKeyB is in inventory.
                    addExamPopUp(10, "KeyA.exr", "OPP_PopupCompressed", new Vector2(115, 52), new Vector2(763, 615), "OPP_KeyB");
                }

                // While NeedTPSMeeting is set, the cabinets and paperwork change role. Before
                // TPSFormA, both cabinets jump to story 122 when examined. After it, the cabinets
                // become text and ids 4 to 7 become ID-card pop-ups.
                if (myVariablesPerm.checkForVariable("NeedTPSMeeting") == true)
                {
                    if (myVariablesPerm.checkForVariable("TPSFormA") == true)
                    {
                        addExamInfoOnly(2, "Filing Cabinet", "You already found TPS Form");
                        addExamInfoOnly(3, "Filing Cabinet", "You already found TPS Form");
                        addExamPopUp(4, "OPPIDA", "OPP_PopupCompressed", new Vector2(128, 128), new Vector2(763, 615), "OPP_IDA");
                        addExamPopUp(5, "OPPIDB", "OPP_PopupCompressed", new Vector2(128, 128), new Vector2(763, 615), "OPP_IDB");
                        addExamPopUp(6, "OPPIDC", "OPP_PopupCompressed", new Vector2(128, 128), new Vector2(763, 615), "OPP_IDC");
                        addExamPopUp(7, "OPPIDD", "OPP_PopupCompressed", new Vector2(128, 128), new Vector2(763, 615), "OPP_IDD");
                    }
                    else
                    {
                        addExamAutoGoto(2, "", "", 122, -1, -1);
                        addExamAutoGoto(3, "", "", 122, -1, -1);
                    }

                    // These four entries are added in both TPSFormA cases, so after the form is
                    // found ids 4 to 7 exist twice. The pop-ups added above come first in the
                    // list, and they are what getExamineDataByID returns.
                    addExamInfoOnly(4, "Paperwork", "Lots meaningless paperwork.");
                    addExamInfoOnly(5, "Paperwork", "Lots meaningless paperwork.");
                    addExamInfoOnly(6, "Paperwork", "Lots meaningless paperwork.");
                    addExamInfoOnly(7, "Paperwork", "Lots meaningless paperwork.");
                    addExamPopUp(8, "PostitNote", "OPP_PopupCompressed", new Vector2(256, 256), new Vector2(763, 615), "OPP-PostItA");
                }
                else
                {
                    // Without NeedTPSMeeting the same ids 2 to 7 are all text entries; post-it
                    // pop-up id 8 is identical in both branches, so it does not depend on the
                    // flag.
                    addExamInfoOnly(2, "Filing Cabinet", "Contains all sorts of boring business forms.");
                    addExamInfoOnly(3, "Filing Cabinet", "Contains all sorts of boring business forms.");
                    addExamInfoOnly(4, "Paperwork", "Lots of business documents.");
                    addExamInfoOnly(5, "Paperwork", "Lots of business documents.");
                    addExamInfoOnly(6, "Paperwork", "Lots of business documents.");
                    addExamInfoOnly(7, "Paperwork", "Lots of business documents.");
                    addExamPopUp(8, "PostitNote", "OPP_PopupCompressed", new Vector2(256, 256), new Vector2(763, 615), "OPP-PostItA");
                }
            }



            else if (roomId == 118) // OPPSecurityDown
            {
                
                // Room 118: without NeedTPSMeeting, examining id 1 jumps to story 121 with video
                // 120. With the flag but no TPSFormA, only an exit to story 115 is offered. With
                // the form, the processor entry goes to 129 when TPSComplete is set and to 130
                // when it is not.
                if (myVariablesPerm.checkForVariable("NeedTPSMeeting") == true)
                {
                    if (myVariablesPerm.checkForVariable("TPSFormA") == false)
                        addExamLeaveRoomOnly(1, "Exit Room", "You need a TPS form to proceed.", 115, 124, -1);
                    else
                    {
                        // addSpecialForExit always uses ExamId 1, the same id the other branches
                        // of this room register.
                        if (myVariablesPerm.checkForVariable("TPSComplete") == true)
                            addSpecialForExit(129); // Let them pass
                        else
                            addSpecialForExit(130); // Lets them ask for help
                    }
                }
                else
                {
                    addExamAutoGoto(1, "", "", 121, 120, -1);
                }
                
            }

        }
        /// <summary>
        /// Builds a door with two actions. A opens it by going to storyIdA with up to two
        /// transition videos, and B fires at it and records any of BVar1 to BVar3 that are
        /// non-empty. ChoiceC carries the Exit label; no other builder here fills ChoiceC.
        /// </summary>
        public void addExamDoorOpenPlusBlast(int id, string doorHeader, string bodyText, int storyIdA, int videoTransitionID, int videoTransition2ID, string BVar1, string BVar2, string BVar3)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = id;
            tempData.isExamine = true;
            tempData.headerText = doorHeader;
            tempData.bodyText = bodyText;
            tempData.ChoiceA = "Open";
            tempData.choiceTypeA = ExamineData.choiceType.GotoStoryId;
            tempData.choiceAId = storyIdA;
            tempData.choiceA2Id = videoTransitionID;
            tempData.choiceA3Id = videoTransition2ID;
            tempData.ChoiceB = "Blast it!";
            tempData.choiceTypeB = ExamineData.choiceType.FireGun;
            // Non-empty names only are added, each checked on its own, so any mix of the three can
            // be given.
            if (BVar1 != "")
                tempData.setVariableB.Add(BVar1);
            if (BVar2 != "")
                tempData.setVariableB.Add(BVar2);
            if (BVar3 != "")
                tempData.setVariableB.Add(BVar3);
            tempData.choiceBId = -1;
            tempData.ChoiceC = "Exit";
            examineData.Add(tempData);
        }

        /// <summary>
        /// Same shape as addExamDoorOpen, but ChoiceA holds the literal AUTO-GOTO rather than a
        /// button caption. Call sites in addExamineData usually pass an empty header and body for
        /// it.
        /// </summary>
        public void addExamAutoGoto(int id, string doorHeader, string bodyText,
            int storyIdA, int videoTransitionID, int videoTransition2ID)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = id;
            tempData.isExamine = true;
            tempData.headerText = doorHeader;
            tempData.bodyText = bodyText;
            tempData.ChoiceA = "AUTO-GOTO";
            tempData.choiceTypeA = ExamineData.choiceType.GotoStoryId;
            tempData.choiceAId = storyIdA;
            tempData.choiceA2Id = videoTransitionID;
            tempData.choiceA3Id = videoTransition2ID;
            tempData.ChoiceB = "Exit";
            examineData.Add(tempData);
        }

        /// <summary>
        /// The common door: ChoiceA Open goes to storyIdA, and choiceA2Id and choiceA3Id carry the
        /// transition videos; callers pass -1 where there is no second video. ChoiceB is the Exit
        /// label, and its choice type is left at the value a new ExamineData holds.
        /// </summary>
        public void addExamDoorOpen(int id, string doorHeader, string bodyText,
            int storyIdA, int videoTransitionID, int videoTransition2ID)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = id;
            tempData.isExamine = true;
            tempData.headerText = doorHeader;
            tempData.bodyText = bodyText;
            tempData.ChoiceA = "Open";
            tempData.choiceTypeA = ExamineData.choiceType.GotoStoryId;
            tempData.choiceAId = storyIdA;
            tempData.choiceA2Id = videoTransitionID;
            tempData.choiceA3Id = videoTransition2ID;
            tempData.ChoiceB = "Exit";
            examineData.Add(tempData);
        }

        /// <summary>
        /// Leave-room entry with a single action: ChoiceA Exit Room goes to storyIdA. ChoiceB is
        /// never assigned, so it keeps whatever a new ExamineData holds.
        /// </summary>
        public void addExamLeaveRoomOnly(int id, string doorHeader, string bodyText,
            int storyIdA, int videoTransitionID, int videoTransition2ID)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = id;
            tempData.isExamine = true;
            tempData.headerText = doorHeader;
            tempData.bodyText = bodyText;
            tempData.ChoiceA = "Exit Room";
            tempData.choiceTypeA = ExamineData.choiceType.GotoStoryId;
            tempData.choiceAId = storyIdA;
            tempData.choiceA2Id = videoTransitionID;
            tempData.choiceA3Id = videoTransition2ID;
            examineData.Add(tempData);
        }

        /// <summary>
        /// Same fields as addExamDoorOpen but captioned Enter; rooms 111 to 117 use it for their
        /// exits.
        /// </summary>
        public void addExamLeaveRoom(int id, string doorHeader, string bodyText,
            int storyIdA, int videoTransitionID, int videoTransition2ID)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = id;
            tempData.isExamine = true;
            tempData.headerText = doorHeader;
            tempData.bodyText = bodyText;
            tempData.ChoiceA = "Enter";
            tempData.choiceTypeA = ExamineData.choiceType.GotoStoryId;
            tempData.choiceAId = storyIdA;
            tempData.choiceA2Id = videoTransitionID;
            tempData.choiceA3Id = videoTransition2ID;
            tempData.ChoiceB = "Exit";
            examineData.Add(tempData);
        }

        /// <summary>
        /// Same fields as addExamDoorOpen but captioned Use. Nothing in this builder touches
        /// health; it records only the story id and the videos.
        /// </summary>
        public void addHealing(int id, string doorHeader, string bodyText,
            int storyIdA, int videoTransitionID, int videoTransition2ID)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = id;
            tempData.isExamine = true;
            tempData.headerText = doorHeader;
            tempData.bodyText = bodyText;
            tempData.ChoiceA = "Use";
            tempData.choiceTypeA = ExamineData.choiceType.GotoStoryId;
            tempData.choiceAId = storyIdA;
            tempData.choiceA2Id = videoTransitionID;
            tempData.choiceA3Id = videoTransition2ID;
            tempData.ChoiceB = "Exit";
            examineData.Add(tempData);
        }

        /// <summary>
        /// Broken door: ChoiceA hands off to the power UI instead of a story. choiceAId holds a
        /// power entry id and choiceA2Id a transition video; choiceA3Id is not set.
        /// </summary>
        public void addExamDoorBroken(int id, string doorHeader, string bodyText,
            int powerDataId, int videoTransitionID)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = id;
            tempData.isExamine = true;
            tempData.headerText = doorHeader;
            tempData.bodyText = bodyText;
            tempData.ChoiceA = "Fix / Open";
            tempData.choiceTypeA = ExamineData.choiceType.PowerUI;
            tempData.choiceAId = powerDataId;
            tempData.choiceA2Id = videoTransitionID;
            tempData.ChoiceB = "Exit";
            examineData.Add(tempData);
        }

        /// <summary>
        /// Locked door whose only action is to fire at it. AVar1 and AVar2 are added to
        /// setVariableA and AVar3 to setVariableB; every call in addExamineData passes a value for
        /// AVar1 only.
        /// </summary>
        public void addExamDoorLocked(int id, string doorHeader, string bodyText,
            string AVar1, string AVar2, string AVar3)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = id;
            tempData.isExamine = true;
            tempData.headerText = doorHeader;
            tempData.bodyText = bodyText;
            tempData.ChoiceA = "Blast it!";
            tempData.choiceTypeA = ExamineData.choiceType.FireGun;
            if (AVar1 != "")
                tempData.setVariableA.Add(AVar1);
            if (AVar2 != "")
                tempData.setVariableA.Add(AVar2);
            if (AVar3 != "")
                tempData.setVariableB.Add(AVar3);
            tempData.ChoiceB = "Exit";
            examineData.Add(tempData);
        }

        /// <summary>
        /// Processor entry with two story jumps. A inserts the form and goes to processFormGotoId,
        /// and B leaves the room through fixed story 135. ExamId is always 1, so the entry answers
        /// lookups for id 1 in whichever room adds it.
        /// </summary>
        public void addSpecialForExit(int processFormGotoId)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = 1;
            tempData.isExamine = true;
            tempData.headerText = "Processor";
            tempData.bodyText = "Inserted competed TPS Form or Exit room";
            tempData.ChoiceA = "Insert form";
            tempData.choiceAId = processFormGotoId;
            tempData.choiceTypeA = ExamineData.choiceType.GotoStoryId;
            tempData.ChoiceB = "Exit Room";
            tempData.choiceTypeB = ExamineData.choiceType.GotoStoryId;
            tempData.choiceBId = 135;
            examineData.Add(tempData);
        }

        /// <summary>
        /// Two-choice entry. The caller supplies ChoiceA's caption (Hack at the kiosk), which goes
        /// to storyIdA, and B is given the explicit Exit choice type, which the door builders leave
        /// at its default.
        /// </summary>
        public void addExamTwoItemsFirstExit2ndGoto(int id, string header, string bodyTextA, string choiceA, int storyIdA)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = id;
            tempData.isExamine = true;
            tempData.headerText = header;
            tempData.bodyText = bodyTextA;
            tempData.ChoiceA = choiceA;
            tempData.choiceAId = storyIdA;
            tempData.choiceTypeA = ExamineData.choiceType.GotoStoryId;
            tempData.ChoiceB = "Exit";
            tempData.choiceTypeB = ExamineData.choiceType.Exit;
            examineData.Add(tempData);
        }
                

        /// <summary>
        /// Pop-up entry: it sets no header or body, only the clip, texture, origin and button
        /// position. ChoiceA is reused to carry the inventory id, and callers pass an empty string
        /// where there is no item.
        /// </summary>
        public void addExamPopUp(int id, string clipName, string textureName, Vector2 origin, Vector2 buttonPosition, string inventoryId)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = id;
            tempData.isExamine = true;
            tempData.isPopUp = true;
            tempData.pu_clipName = clipName;
            tempData.pu_textureName = textureName;
            tempData.pu_origin = origin;
            tempData.pu_buttonPosition = buttonPosition;
            tempData.ChoiceA = inventoryId;
            examineData.Add(tempData);
        }

        /// <summary>
        /// Text-only entry: its single action is the Exit caption in ChoiceA, and choiceTypeA is
        /// left at the value a new ExamineData holds.
        /// </summary>
        public void addExamInfoOnly(int id, string header, string bodyText)
        {
            ExamineData tempData = new ExamineData();
            tempData.ExamId = id;
            tempData.isExamine = true;
            tempData.headerText = header;
            tempData.bodyText = bodyText;
            tempData.ChoiceA = "Exit";
            examineData.Add(tempData);
        }

        /// <summary>
        /// Returns the type of the first data-file summary whose examId matches. An unknown id
        /// falls back to Data, so a miss looks the same as a real Data file. It reads
        /// dataHighLevelList, so addDataFragmentDataForSearches must run first.
        /// </summary>
        public dataObjects.dataTypeEnum getExamDataTypeById(int id)
        {
            foreach (dataObjects item in dataHighLevelList)
            {
                if (item.examId == id)
                    return item.dataType;
            }
            return dataObjects.dataTypeEnum.Data;
        }
        /// <summary>
        /// Shared fallback for getExamineDataByID misses. It is the same instance every time, so a
        /// caller that edits it changes what every later miss returns.
        /// </summary>
        private ExamineData junk = new ExamineData();
        /// <summary>
        /// Returns the first entry with the given ExamId in insertion order, or junk when there is
        /// none; it never returns null.
        /// </summary>
        public ExamineData getExamineDataByID(int id)
        {
            foreach (ExamineData searchData in examineData)
            {
                if (searchData.ExamId == id)
                    return searchData;
            }
            return junk;
        }
        /// <summary>
        /// Summary record for one data file: its display name and text, the dataId that keys its
        /// slices in dataFragList, and the examine id it is found under.
        /// </summary>
        public class dataObjects
        {
            /// <summary>
            /// Every Data file registered below (dataIds 1, 2, 8, 9 and 10) has three slices, and
            /// SingleData files 4, 5, 11 and 12 have one slice each.
            /// </summary>
            public enum dataTypeEnum
            {
                Data,
                SingleData
            }

            string _dataName;
            string _dataText;
            int _dataId;
            int _examId;
            dataTypeEnum _dataType;
            public string dataName { get { return _dataName; } set { _dataName = value; } }
            public string dataText { get { return _dataText; } set { _dataText = value; } }
            public int dataId { get { return _dataId; } set { _dataId = value; } }
            public int examId { get { return _examId; } set { _examId = value; } }
            public dataTypeEnum dataType { get { return _dataType; } set { _dataType = value; } }
        }
        
        /*** Check for event ***/

        public enum eventType
        {
            /// <summary>
            /// None, paired with eventId -1, means nothing is pending; addMessageEvent switches to
            /// MessageTxt.
            /// </summary>
            None,
            MessageTxt,
            MessageVideo
        }


        /// <summary>
        /// Looks up the message triggered by reaching storyId, making two passes over storyEvents:
        /// first for an event whose condition holds, then for a default one. The first hit posts
        /// its message to coreSaveData and becomes the current event. If neither pass matches,
        /// nothing changes.
        /// </summary>
        public void checkForEvent(int storyId, CoreSaveData coreSaveData)
        {
            bool foundEvent = false;
            // -1 is treated as no story, so it never triggers an event.
            if (storyId != -1)
            {
                foreach (StoryEventData tempStoryEvent in storyEvents)
                {
                    // Conditional events take priority: a default event for the same storyId is
                    // used only when no condition holds. Events built by addStoryEventSimple have
                    // hasCondition false, so only the second pass can find them.
                    if (tempStoryEvent.storyId == storyId && tempStoryEvent.hasCondition == true)
                    {
                        if (checkCondition(tempStoryEvent.conditionIdA, tempStoryEvent.conditionIdB) == true)
                        {
                            // getMessageById does not return null, so an event that points at a
                            // missing id posts an empty new MessageData instead.
                            coreSaveData.addNewMessage(getMessageById(tempStoryEvent.refId));
                            addMessageEvent(tempStoryEvent.refId);
                            foundEvent = true;
                            break;
                        }
                    }
                }
                if (foundEvent == false)
                {
                    // if no condition so search for default
                    foreach (StoryEventData tempStoryEvent in storyEvents)
                    {
                        if (tempStoryEvent.storyId == storyId && tempStoryEvent.isDefault == true)
                        {
                            coreSaveData.addNewMessage(getMessageById(tempStoryEvent.refId));
                            addMessageEvent(tempStoryEvent.refId);
                            foundEvent = true;
                            break;
                        }
                    }
                }
            }
        }

        /*** Event methods ***/
        private MessageData getMessageById(int messageId)
        {
            // The first message with the id wins; on a miss a fresh empty MessageData is returned,
            // a new object each call.
            foreach (MessageData message in messageData)
            {
                if (message.id == messageId) return message;
            }
            return new MessageData();
        }

        private void addMessageEvent(int messageId)
        {
            // The type recorded is MessageTxt whatever eventType the matching StoryEventData
            // carries.
            currentEventType = eventType.MessageTxt;
            eventId = messageId;
        }

        /// <summary>
        /// Returns true as soon as any message with that id has the given reply marked as selected.
        /// Unlike the other lookups, it keeps checking every message that shares the id, not just
        /// the first.
        /// </summary>
        private bool checkCondition(int messageId, int questionId)
        {
            foreach (MessageData tempMessage in messageData)
            {
                if (tempMessage.id == messageId)
                {
                    foreach (MessageData.replyMessage tempReply in tempMessage.replyList)
                        if (tempReply.replyId == questionId && tempReply.hasBeenSelected == true) return true;
                }
            }
            return false;
        }

        /**** Data Fragment Data *****/
        public void addDataFragmentDataForSearches()
        {
            // Both tables are cleared first, so calling this again rebuilds them rather than
            // appending, and the random filler in every slice's text is drawn anew.
            dataFragList.Clear();
            dataHighLevelList.Clear();

            // SOLDIER DATA FILE  Encrypted data file - A

            dataObjects dataSet = new dataObjects();
            
            // dataId links this summary to its slices in dataFragList; examId is the value
            // getExamDataTypeById is queried with.
            dataSet.dataId = 1;
            dataSet.dataName = "Blue Soldier Data Alpha";
            dataSet.dataText = "Soldier Data File Alpha";
            dataSet.dataType = dataObjects.dataTypeEnum.Data;
            dataSet.examId = 100;
            dataHighLevelList.Add(dataSet);

            dataSet = new dataObjects();
            dataSet.dataId = 2;
            dataSet.dataName = "Blue Soldier Data Beta";
            dataSet.dataText = "Soldier Data File Beta";
            dataSet.dataType = dataObjects.dataTypeEnum.Data;
            dataSet.examId = 101;
            dataHighLevelList.Add(dataSet);

            dataSet = new dataObjects();
            dataSet.dataId = 4;
            dataSet.dataName = "Advanced Battery Info";
            dataSet.dataText = "Advanced Battery Info";
            // A SingleData summary; its file has only slice A below.
            dataSet.dataType = dataObjects.dataTypeEnum.SingleData;
            dataSet.examId = 103;
            dataHighLevelList.Add(dataSet);

            dataSet = new dataObjects();
            dataSet.dataId = 5;
            dataSet.dataName = "Adams/42 Info";
            dataSet.dataText = "Info on Adams/42 batteries.";
            dataSet.dataType = dataObjects.dataTypeEnum.SingleData;
            dataSet.examId = 104;
            dataHighLevelList.Add(dataSet);

            dataSet = new dataObjects();
            dataSet.dataId = 8;
            dataSet.dataName = "Training Robot Data A";
            dataSet.dataText = "Data Fragment from Training Robot";
            dataSet.dataType = dataObjects.dataTypeEnum.Data;
            dataSet.examId = 105;
            dataHighLevelList.Add(dataSet);

            dataSet = new dataObjects();
            dataSet.dataId = 7;
            dataSet.dataName = "Niles - Dead";
            dataSet.dataText = "Basic Battery - Adams/42";
            dataSet.dataType = dataObjects.dataTypeEnum.SingleData;
            dataSet.examId = 107;
            dataHighLevelList.Add(dataSet);

            dataSet = new dataObjects();
            dataSet.dataId = 9;
            dataSet.dataName = "Power Plant Data File";
            dataSet.dataText = "Power Plant Operations Data Frag";
            dataSet.dataType = dataObjects.dataTypeEnum.Data;
            dataSet.examId = 110;
            dataHighLevelList.Add(dataSet);

            dataSet = new dataObjects();
            dataSet.dataId = 10;
            dataSet.dataName = "Battery Data File";
            dataSet.dataText = "Battery Info Data Fragment";
            dataSet.dataType = dataObjects.dataTypeEnum.Data;
            dataSet.examId = 111;
            dataHighLevelList.Add(dataSet);

            dataSet = new dataObjects();
            dataSet.dataId = 11;
            dataSet.dataName = "Energy App 12.0";
            dataSet.dataText = "Installing Energy Transfer application...";
            dataSet.dataType = dataObjects.dataTypeEnum.SingleData;
            dataSet.examId = 112;
            dataHighLevelList.Add(dataSet);

            dataSet = new dataObjects();
            dataSet.dataId = 12;
            dataSet.dataName = "Blaster HUD Upgrade";
            dataSet.dataText = "Installing software to manage blaster...";
            dataSet.dataType = dataObjects.dataTypeEnum.SingleData;
            dataSet.examId = 113;
            dataHighLevelList.Add(dataSet);



            // ############### DATA #################

            DataFragmentData tempDataFrag = new DataFragmentData();
            // SOLDIER DATA FILE  Encrypted data file - A
            tempDataFrag = new DataFragmentData();
            tempDataFrag.dataId = 1;
            tempDataFrag.fragmentId = 1;
            tempDataFrag.sliceLetter = "A";
            tempDataFrag.correctOrder = 1;
            tempDataFrag.currentOrder = 1;
            // Each slice's text is 121 characters, with the four words in order and random filler
            // between them. fragmentId, sliceLetter, correctOrder and currentOrder all start
            // matched (1/A, 2/B, 3/C), so every file starts in its correct order.
            tempDataFrag.text = createDataText("Spears", "Neolithic", "Ellen Ripley", "Triassic", 121);
            // unlockRefId is the same for all slices of one file; here it is 104 for file 1.
            tempDataFrag.unlockRefId = 104;
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // SOLDIER DATA FILE  Encrypted data file - B
            tempDataFrag.dataId = 1;
            tempDataFrag.fragmentId = 2;
            tempDataFrag.sliceLetter = "B";
            tempDataFrag.correctOrder = 2;
            tempDataFrag.currentOrder = 2;
            tempDataFrag.unlockRefId = 104;
            tempDataFrag.text = createDataText("Pike", "Bronze", "Motoko Kusanagi", "Jurassic", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // SOLDIER DATA FILE  Encrypted data file - C
            tempDataFrag.dataId = 1;
            tempDataFrag.fragmentId = 3;
            tempDataFrag.sliceLetter = "C";
            tempDataFrag.correctOrder = 3;
            tempDataFrag.currentOrder = 3;
            tempDataFrag.unlockRefId = 104;
            tempDataFrag.text = createDataText("Rifle", "Iron", "Trinity", "Cretaceous", 121);
            dataFragList.Add(tempDataFrag);

            tempDataFrag = new DataFragmentData();
            // SOLDIER BETA DATA FILE  Encrypted data file - A
            tempDataFrag.dataId = 2;
            tempDataFrag.fragmentId = 1;
            tempDataFrag.sliceLetter = "A";
            tempDataFrag.correctOrder = 1;
            tempDataFrag.currentOrder = 1;
            tempDataFrag.unlockRefId = 371;
            tempDataFrag.text = createDataText("Wells", "Doyle", "Verne", "Hugo G", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // SOLDIER FILE Encrypted data file - B
            tempDataFrag.dataId = 2;
            tempDataFrag.fragmentId = 2;
            tempDataFrag.sliceLetter = "B";
            tempDataFrag.correctOrder = 2;
            tempDataFrag.currentOrder = 2;
            tempDataFrag.unlockRefId = 371;
            tempDataFrag.text = createDataText("Huxley", "Orwell", "Burroughs", "John Carter", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // SOLDIER FILE Encrypted data file - C
            tempDataFrag.dataId = 2;
            tempDataFrag.fragmentId = 3;
            tempDataFrag.sliceLetter = "C";
            tempDataFrag.correctOrder = 3;
            tempDataFrag.currentOrder = 3;
            tempDataFrag.unlockRefId = 371;
            tempDataFrag.text = createDataText("Asimov", "Vonnegut", "Bradbury", "3 Laws", 121);
            dataFragList.Add(tempDataFrag);


            tempDataFrag = new DataFragmentData();

            // Data File 1 - Encrypted data file - A
            tempDataFrag.dataId = 3;
            tempDataFrag.fragmentId = 1;
            tempDataFrag.sliceLetter = "A";
            tempDataFrag.correctOrder = 1;
            tempDataFrag.currentOrder = 1;                                   
            tempDataFrag.text = createDataText("Damn", "One", "Socrates", "philosophy", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // Data File 1 - Encrypted data file - B
            tempDataFrag.dataId = 3;
            tempDataFrag.fragmentId = 2;
            tempDataFrag.sliceLetter = "B";
            tempDataFrag.correctOrder = 2;
            tempDataFrag.currentOrder = 2;
            tempDataFrag.text = createDataText("Fuba", "Two", "Plato", "rhetoric", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // Data File 1 - Encrypted data file - C
            tempDataFrag.dataId = 3;
            tempDataFrag.fragmentId = 3;
            tempDataFrag.sliceLetter = "C";
            tempDataFrag.correctOrder = 3;
            tempDataFrag.currentOrder = 3;
            tempDataFrag.text = createDataText("Gamma", "Three", "Aristotle", "mathematics", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();

            // Training Guard A
            tempDataFrag.dataId = 6;
            tempDataFrag.fragmentId = 1;
            tempDataFrag.sliceLetter = "A";
            tempDataFrag.correctOrder = 1;
            tempDataFrag.currentOrder = 1;
            tempDataFrag.text = createDataText("AAAAAAA", "AAAAAAA", "AAAAAAA", "111111", 121);
            tempDataFrag.unlockRefId = 132;
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();

            // Training Guard B
            tempDataFrag.dataId = 6;
            tempDataFrag.fragmentId = 2;
            tempDataFrag.sliceLetter = "B";
            tempDataFrag.correctOrder = 2;
            tempDataFrag.currentOrder = 2;
            tempDataFrag.text = createDataText("BBBBBB", "BBBBBBB", "BBBBBBB", "2222222", 121);
            tempDataFrag.unlockRefId = 132;
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();

            // Training Guard C
            tempDataFrag.dataId = 6;
            tempDataFrag.fragmentId = 3;
            tempDataFrag.sliceLetter = "C";
            tempDataFrag.correctOrder = 3;
            tempDataFrag.currentOrder = 3;
            tempDataFrag.text = createDataText("CCCCC", "CCCCCCC", "CCCCCCC", "333333", 121);
            tempDataFrag.unlockRefId = 132;
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();

            // Training Robot Data Frag - A
            tempDataFrag.dataId = 8;
            tempDataFrag.fragmentId = 1;
            tempDataFrag.sliceLetter = "A";
            tempDataFrag.correctOrder = 1;
            tempDataFrag.currentOrder = 1;
            tempDataFrag.unlockRefId = 132;
            tempDataFrag.text = createDataText("Alpha", "One", "Socrates", "philosophy", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // Training Robot - Data Frag - B
            tempDataFrag.dataId = 8;
            tempDataFrag.fragmentId = 2;
            tempDataFrag.sliceLetter = "B";
            tempDataFrag.correctOrder = 2;
            tempDataFrag.currentOrder = 2;
            tempDataFrag.unlockRefId = 132;
            tempDataFrag.text = createDataText("Beta", "Two", "Plato", "rhetoric", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // Training Robot - Data Frag - C
            tempDataFrag.dataId = 8;
            tempDataFrag.fragmentId = 3;
            tempDataFrag.sliceLetter = "C";
            tempDataFrag.correctOrder = 3;
            tempDataFrag.currentOrder = 3;
            tempDataFrag.unlockRefId = 132;
            tempDataFrag.text = createDataText("Gamma", "Three", "Aristotle", "mathematics", 121);
            dataFragList.Add(tempDataFrag);


            // POWER DATA FILE  Encrypted data file - A
            tempDataFrag = new DataFragmentData();
            tempDataFrag.dataId = 9;
            tempDataFrag.fragmentId = 1;
            tempDataFrag.sliceLetter = "A";
            tempDataFrag.correctOrder = 1;
            tempDataFrag.currentOrder = 1;
            tempDataFrag.unlockRefId = 350;
            tempDataFrag.text = createDataText("oil", "pottery", "pigments", "spears", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // POWER DATA FILE  Encrypted data file - B
            tempDataFrag.dataId = 9;
            tempDataFrag.fragmentId = 2;
            tempDataFrag.sliceLetter = "B";
            tempDataFrag.correctOrder = 2;
            tempDataFrag.currentOrder = 2;
            tempDataFrag.unlockRefId = 350;
            tempDataFrag.text = createDataText("arch dam", "coal", "paper", "watermills", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // POWER DATA FILE  Encrypted data file - C
            tempDataFrag.dataId = 9;
            tempDataFrag.fragmentId = 3;
            tempDataFrag.sliceLetter = "C";
            tempDataFrag.correctOrder = 3;
            tempDataFrag.currentOrder = 3;
            tempDataFrag.unlockRefId = 350;
            tempDataFrag.text = createDataText("gunpowder", "compass", "nuclear", "zero", 121);
            dataFragList.Add(tempDataFrag);

            // BATTERY DATA 10
            // BATTERY DATA FILE  Encrypted data file - A
            tempDataFrag = new DataFragmentData();
            tempDataFrag.dataId = 10;
            tempDataFrag.fragmentId = 1;
            tempDataFrag.sliceLetter = "A";
            tempDataFrag.correctOrder = 1;
            tempDataFrag.currentOrder = 1;
            tempDataFrag.unlockRefId = 349;
            tempDataFrag.text = createDataText("Voltaic Pile", "telegraph", "steam engines", "xerox", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // BATTERY DATA FILE  Encrypted data file - B
            tempDataFrag.dataId = 10;
            tempDataFrag.fragmentId = 2;
            tempDataFrag.sliceLetter = "B";
            tempDataFrag.correctOrder = 2;
            tempDataFrag.currentOrder = 2;
            tempDataFrag.unlockRefId = 349;
            tempDataFrag.text = createDataText("automobiles", "Akaline", "typewriter", "apple", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();
            // BATTERY DATA FILE  Encrypted data file - C
            tempDataFrag.dataId = 10;
            tempDataFrag.fragmentId = 3;
            tempDataFrag.sliceLetter = "C";
            tempDataFrag.correctOrder = 3;
            tempDataFrag.currentOrder = 3;
            tempDataFrag.unlockRefId = 349;
            tempDataFrag.text = createDataText("radio", "laptop", "lithium", "yahoo", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();

            // HOW TO TRANSFER POWER
            tempDataFrag = new DataFragmentData();
            // Files 11, 12, 4 and 5 each have slice A only. Their texts use the same four words,
            // and they differ only in dataId and unlockRefId.
            tempDataFrag.dataId = 11;
            tempDataFrag.fragmentId = 1;
            tempDataFrag.sliceLetter = "A";
            tempDataFrag.correctOrder = 1;
            tempDataFrag.currentOrder = 1;
            tempDataFrag.unlockRefId = 354;
            tempDataFrag.text = createDataText("Voltaic Pile", "telegraph", "steam engines", "xerox", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();

            // TRANSFER MODIFICATION
            tempDataFrag = new DataFragmentData();
            tempDataFrag.dataId = 12;
            tempDataFrag.fragmentId = 1;
            tempDataFrag.sliceLetter = "A";
            tempDataFrag.correctOrder = 1;
            tempDataFrag.currentOrder = 1;
            tempDataFrag.unlockRefId = 355;
            tempDataFrag.text = createDataText("Voltaic Pile", "telegraph", "steam engines", "xerox", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();

            // FABER-842 Software Upgrade
            tempDataFrag = new DataFragmentData();
            tempDataFrag.dataId = 4;
            tempDataFrag.fragmentId = 1;
            tempDataFrag.sliceLetter = "A";
            tempDataFrag.correctOrder = 1;
            tempDataFrag.currentOrder = 1;
            tempDataFrag.unlockRefId = 353;
            tempDataFrag.text = createDataText("Voltaic Pile", "telegraph", "steam engines", "xerox", 121);
            dataFragList.Add(tempDataFrag);
            tempDataFrag = new DataFragmentData();

            // Adams Niel Notices Weakness
            tempDataFrag = new DataFragmentData();
            tempDataFrag.dataId = 5;
            tempDataFrag.fragmentId = 1;
            tempDataFrag.sliceLetter = "A";
            tempDataFrag.correctOrder = 1;
            tempDataFrag.currentOrder = 1;
            tempDataFrag.unlockRefId = 352;
            tempDataFrag.text = createDataText("Voltaic Pile", "telegraph", "steam engines", "xerox", 121);
            dataFragList.Add(tempDataFrag);
        }
        /// <summary>
        /// Builds a string of exactly length characters: the four words in order, each preceded by
        /// a random run of filler, with whatever budget is left as trailing filler. Trace for
        /// dataId 9 (oil, pottery, pigments, spears is 24 letters, length 121): 97 filler
        /// characters remain; gaps of 12 and 7 leave 78; a third gap capped at 68, say 30, leaves
        /// 48; a fourth capped at 46, say 20, leaves 28 trailing; 12+7+30+20+28+24 = 121.
        /// </summary>
        private string createDataText(string TextA, string TextB, string TextC, string TextD, int length)
        {
            string messageText = "";
            // Total letters taken by the four words; the filler budget is length minus this.
            int remainder = TextA.Length + TextB.Length + TextC.Length + TextD.Length;
            // Only the Length of this string of dots is used. If the words are longer than length,
            // generateDummyText's loop never runs and the budget is 0.
            string tempText = generateDummyText(length - remainder);
            int lengthRemainder;
            int randNumb;
            lengthRemainder = tempText.Length;
            // The first two gaps are 5 to 20 characters each, with 5 the most likely value.
            randNumb = getRandomRange(5, 20);
            lengthRemainder = lengthRemainder - randNumb;
            messageText = getRandomCharacters(randNumb) + TextA;
            randNumb = getRandomRange(5, 20);
            lengthRemainder = lengthRemainder - randNumb;
            messageText = messageText + getRandomCharacters(randNumb) + TextB;
            // The third gap is capped at the budget left minus 10, and the fourth at the budget
            // left minus 2, which keeps room for the trailing run. With a budget of 50 or more
            // every cap stays non-negative; the call sites here pass 121 with at most 39 letters
            // of words, leaving at least 82.
            randNumb = getRandomRange(5, lengthRemainder - 10);
            lengthRemainder = lengthRemainder - randNumb;
            messageText = messageText + getRandomCharacters(randNumb) + TextC;
            randNumb = getRandomRange(5, lengthRemainder-2);
            lengthRemainder = lengthRemainder - randNumb;
            messageText = messageText + getRandomCharacters(randNumb) + TextD;
            // The trailing run uses up the rest of the budget, which is what makes the total come
            // out at exactly length.
            messageText = messageText + getRandomCharacters(lengthRemainder);
            return messageText;
        }
        /// <summary>
        /// Draws from 1 to max and raises anything below min to min, so results run from min to
        /// max, with min the likeliest. For min 5 and max 20, draws 1 to 5 all give 5, so 5 comes
        /// up 5 times in 20. max must not be negative, because Random.Next throws for a negative
        /// bound; max 0 always gives min.
        /// </summary>
        private int getRandomRange(int min, int max)
        {
            int randNumb = myRandom.Next(max) + 1;
            if (randNumb < min)
                randNumb = min;
            return randNumb;
        }
        /// <summary>
        /// Each filler character comes from a draw of 1 to 10: 1 to 3 give '.', 4 to 7 give '_', 9
        /// gives '1', and 8 or 10 give '0'. The odds are 3, 4, 1 and 2 in 10, and a count of 0 or
        /// less returns an empty string.
        /// </summary>
        private string getRandomCharacters(int amount)
        {
            string generatedFinalText = "";
            int characterChoice = 0;
            for (int nextChar = 1; nextChar <= amount; nextChar++)
            {
                characterChoice = getRandom(10);
                if (characterChoice < 4)
                {
                    generatedFinalText += ".";
                }
                else if (characterChoice < 8) generatedFinalText += "_";
                else if (characterChoice == 9) generatedFinalText += "1"; else generatedFinalText += "0";
            }
            return generatedFinalText;
        }


        /// <summary>
        /// Returns 1 to value inclusive, one higher than Random.Next's 0 to value-1 range.
        /// </summary>
        private int getRandom(int value)
        {
            return myRandom.Next(value) + 1;
        }

        /// <summary>
        /// Builds length dots by repeated concatenation; a length of 0 or less gives an empty
        /// string.
        /// </summary>
        private string generateDummyText(int length)
        {
            string generatedText = "";
            int iterator = 0;
            while (iterator < length)
            {
                iterator++;
                generatedText = generatedText + ".";
            }
            return generatedText;
        }

        /*** World Story Events ***/

        public void addStoryEventData()
        {
            // Registers a single default trigger: reaching story 101 posts message 0.
            addStoryEventSimple(101, 0);
        }

        /// <summary>
        /// Simple triggers are defaults with no condition, so checkForEvent finds them only in its
        /// second pass, and any conditional event for the same story comes first.
        /// </summary>
        public void addStoryEventSimple(int storyId, int messageId)
        {
            StoryEventData storyEvent = new StoryEventData();
            storyEvent.storyId = storyId;
            storyEvent.isDefault = true;
            storyEvent.hasCondition = false;
            storyEvent.eventType = StoryEventData.eventTypeEnum.MessageTxt;
            storyEvent.refId = messageId;
            storyEvents.Add(storyEvent);
        }

        /**** Message Data ****/
        public void addMessageData()
        {
            // Messages are stored with ids 0 to 5 in order. Reply lists come from addReplies, and
            // messages 4 and 5 get empty lists, so they offer no replies.
            List<MessageData.replyMessage> tempList = new List<MessageData.replyMessage>();

            tempList = new List<MessageData.replyMessage>();
            // The third reply is empty and skipped, so this message has replies 1 and 2 only.
            tempList = addReplies("Soldiers picked us up and we are at the military base", "Who was suppose to pick us up?", "");
            addMessageData(0, "Where are you guys?  My men said that you were not at your home.  Please call me.", "Tuesday - 8:30 AM", MessageData.from.Sterling, tempList);


            tempList = new List<MessageData.replyMessage>();
            tempList = addReplies("The bastards have killed Niles.", "How do I get out of here?", "What is going on?");
            addMessageData(1, "I fear you have been captured by the military.  You must escape their complex.  Since they will be monitoring our conversation - I will need to send you information that has been encrypted.", "Tuesday - 9:15 AM", MessageData.from.Sterling, tempList);

            tempList = new List<MessageData.replyMessage>();
            tempList = addReplies("What am I suppose to do?", "You need to get me out of here", "Don't worry - I'll take care of this.");
            addMessageData(2, "I don't trust this form of communications but it is all we have.", "Tuesday - 9:45 AM", MessageData.from.Sterling, tempList);

            tempList = new List<MessageData.replyMessage>();
            tempList = addReplies("What am I suppose to do?", "You need to get me out of here", "Don't worry - I'll take care of this.");
            addMessageData(3, "There are some big problems here.  I cannot tell for sure but I think you need to get to the bottom of this as quickly as possible.  Thanks.", "Tuesday - 10:45 AM", MessageData.from.Niles, tempList);

            tempList = new List<MessageData.replyMessage>();
            addMessageData(4, "You now have more than one battery.  You can switch batteries by pressing the right shoulder button and then use your right joystick to select.  (Try this on the main screen)", "Tuesday - 10:35 AM", MessageData.from.Admin, tempList);

            tempList = new List<MessageData.replyMessage>();
            string messageTxt = "You saved my bonus!  I am now going on a long needed vacation.  I have given an executive order to let you use the meeting room.  Cheers.";
            addMessageData(5, messageTxt, "Tuesday - 11:30 AM", MessageData.from.Warrenn, tempList);
        }

        /// <summary>
        /// Reply ids follow argument position, not count: an empty replyB with a non-empty replyC
        /// gives ids 1 and 3. These ids are what checkCondition compares with a story event's
        /// conditionIdB.
        /// </summary>
        private List<MessageData.replyMessage> addReplies(string replyA, string replyB, string replyC)
        {
            List<MessageData.replyMessage> tempList = new List<MessageData.replyMessage>();
            MessageData.replyMessage tempreply = new MessageData.replyMessage();
            if (replyA != "") { tempreply = new MessageData.replyMessage(); tempreply.text = replyA; tempreply.replyId = 1; tempList.Add(tempreply); }
            if (replyB != "") { tempreply = new MessageData.replyMessage(); tempreply.text = replyB; tempreply.replyId = 2; tempList.Add(tempreply); }
            if (replyC != "") { tempreply = new MessageData.replyMessage(); tempreply.text = replyC; tempreply.replyId = 3; tempList.Add(tempreply); }
            return tempList;
        }

        /// <summary>
        /// Appends without checking for an existing id. It stores the replies list itself, so the
        /// caller and the message share one list.
        /// </summary>
        private void addMessageData(int id, string message, string dateText, MessageData.from from, List<MessageData.replyMessage> replies)
        {
            MessageData tempMessage = new MessageData();
            tempMessage.id = id;
            tempMessage.message = message;
            tempMessage.dateText = dateText;
            tempMessage.sentFrom = from;
            tempMessage.replyList = replies;
            messageData.Add(tempMessage);
        }

        /*** Change 2d texture data ***/

        public void changeClipPositionOffset(int clipId, Vector2 position)
        {
            // Moves clips with the given uniqueClipId to position. The break leaves only the inner
            // loop, so the search goes on through the remaining textures and the first matching
            // clip in each one is moved; an id with no match changes nothing.
            foreach (Display2dTexture item in displayLibrary.textureClipsList)
            {
                foreach (GenericActionGameDisplay.Data.DisplayDataClips clip in item.clips)
                    if (clip.uniqueClipId == clipId)
                    {
                        clip.position = position;
                        break;
                    }
            }
        }

        /// <summary>
        /// One generator shared by the filler helpers, so every draw in a rebuild comes from a
        /// single sequence. It is declared after the methods, but as a field initializer it is set
        /// before any method on the instance can run.
        /// </summary>
        private Random myRandom = new Random();

        /// <summary>
        /// Returns the first video with a matching videoId. On a miss it returns a new VideoData
        /// with videoId -1, so callers can test for -1 instead of null.
        /// </summary>
        public VideoData getVideoByRef(int id)
        {
            foreach (VideoData item in myVideoRefList)
            {
                if (item.videoId == id) return item;
            }
            VideoData tempVideo = new VideoData();
            tempVideo.videoId = -1;
            return tempVideo;
        }
    }
}

/*
 * Sets up five scenes of one area, and every scene follows the same steps. addClips registers
 * background clips by id, offset or position-plus-scale calls place them, BGStateData entries are
 * appended to the shared stateData list, and the caller's cover list is cleared and given a single
 * room-settings span from x 200 to 950. Checks on VariablesPerm inventory and variables, made
 * while each scene is built, decide which pickup and fragment entries appear and which examine id
 * a locker gets. An entry that names a variable in variablePassedOnExam is guarded by a check on
 * that same variable.
 */
using System.Collections.Generic;
using GenericActionGameDisplay;
using GenericActionGameDisplay.Data;
using Microsoft.Xna.Framework;

namespace StoryData
{
    partial class DataLoader
    {
        /// <summary>
        /// The steps are the same as in the other scenes. The one conditional entry here is a data
        /// fragment, clip 505, which reuses art that the lobby and hallway also place.
        /// </summary>
        void PPO_MainPowerRoom(List<CurrentDisplayManagers.coverData> coverDataList, VariablesPerm myVariablesPerm)
        {
            addClips("Background", "OPP_PowerRoom", "OPP_Compressed", 500, false, false, false, 0, 0, .1f);
            addClips("Background", "OPP_PowerPlantPowerCell", "OPP", 502, false, false, false, 0, 0, .11f);
            changeClipOffset(502, new Vector2(901, 303));
            addClips("Background", "OPP_PowerPlantDoor", "OPP", 503, false, false, false, 0, 0, .121f);
            changeClipOffset(503, new Vector2(612, 248));
            addClips("Background", "OPP_PowerPlantReader", "OPP", 504, false, false, false, 0, 0, .121f);
            changeClipOffset(504, new Vector2(860, 421));
            addClips("Background", "DataFragB_ChangingRoom", "OPP", 505, false, false, false, 0, 0, .121f);
            // Position and scale are set in one call instead of an offset. Here the fragment art
            // is drawn at half scale, while the lobby uses .7 for the same art.
            changeClipPositionPlusScale(505, new Vector2(305, 436), .5f);
            BGStateData myData = new BGStateData();
            myData.clipId = 500;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 501;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            stateData.Add(myData);
            myData = new BGStateData();
            // Fixtures 502 to 504 are active but flagged as not displayable, and they carry
            // examine ids 1 to 3. A block like this recurs in every scene in this file.
            myData.clipId = 502;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 1;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 503;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 2;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 504;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 3;
            stateData.Add(myData);
            //Data Fragment Main 3
            if (!myVariablesPerm.checkForVariable("DF_110A"))
            {
                // This entry is added only while DF_110A is unset, and it names DF_110A as its
                // variablePassedOnExam. Once that variable is set, a later build of the scene
                // leaves the fragment out of stateData. The lobby and hallway also use examine id
                // 110, but each tracks its own variable, DF_110C and DF_110B.
                myData = new BGStateData();
                myData.clipId = 505;
                myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
                myData.isActive = true;
                myData.isDisplayAble = true;
                myData.examineDataID = 110;
                myData.variablePassedOnExam = "DF_110A";
                stateData.Add(myData);
            }
            

            // After clearing, the caller's list holds only the room-settings span with no linked
            // clip (bgClipId -1), running from x 200 to 950. Every scene in this file ends with
            // this same span.
            coverDataList.Clear();
            CurrentDisplayManagers.coverData myCoverData = new CurrentDisplayManagers.coverData();
            myCoverData.xStart = 200;
            myCoverData.xEnd = 950;
            myCoverData.bgClipId = -1;
            myCoverData.isAvailable = true;
            myCoverData.isRoomSettings = true;
            coverDataList.Add(myCoverData);
        }

        /// <summary>
        /// Built like the power room but with two conditional entries. The battery box depends on
        /// an inventory check and the data fragment on a variable check.
        /// </summary>
        void PPO_SuitUpRoom(List<CurrentDisplayManagers.coverData> coverDataList, VariablesPerm myVariablesPerm)
        {
            addClips("Background", "OPP_SuitUpBG", "OPP_Compressed", 500, false, false, false, 0, 0, .1f);
            addClips("Background", "OPP_SuitUpFlares", "OPP_Compressed", 501, false, false, false, 0, 0, .7f);
            addClips("Background", "OPP_LobbyChangeRoomnSign", "OPP", 502, false, false, false, 0, 0, .11f);
            changeClipOffset(502, new Vector2(201, 186));
            addClips("Background", "OPP_PowerPlantSign", "OPP", 503, false, false, false, 0, 0, .121f);
            changeClipOffset(503, new Vector2(886, 189));
            addClips("Background", "OPP_SafetyPoster", "OPP", 504, false, false, false, 0, 0, .121f);
            changeClipOffset(504, new Vector2(428, 179));
            addClips("Background", "BatteryBox_Suitup", "OPP", 505, false, false, false, 0, 0, .121f);
            changeClipOffset(505, new Vector2(750, 508));
            addClips("Background", "DataFragA_SuitUp", "OPP", 506, false, false, false, 0, 0, .121f);
            changeClipOffset(506, new Vector2(298, 521));
            BGStateData myData = new BGStateData();
            myData.clipId = 500;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 501;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 502;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 1;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 503;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 2;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 504;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 3;
            stateData.Add(myData);
            // An inventory item, not a variable, controls the battery box. While
            // OPP_ChangeRoomFaber842 is absent, clip 505 gets a displayable entry with examine id
            // 4. Once the item is held, 505 gets no state entry at all.
            if (!myVariablesPerm.checkForInventory("OPP_ChangeRoomFaber842"))
            {
                myData = new BGStateData();
                myData.clipId = 505;
                myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
                myData.isActive = true;
                myData.isDisplayAble = true;
                myData.examineDataID = 4;
                stateData.Add(myData);
            }
            if (!myVariablesPerm.checkForVariable("DF_111A"))
            {
                // Unlike the fragment entries in the power room and lobby, this one never sets
                // isDisplayAble, so it keeps whatever default BGStateData has. Once DF_111A is
                // set, the entry is skipped.
                myData = new BGStateData();
                myData.clipId = 506;
                myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
                myData.isActive = true;
                myData.examineDataID = 111;
                myData.variablePassedOnExam = "DF_111A";
                stateData.Add(myData);
            }
            // The cover span matches every other scene: one room-settings span from 200 to 950.
            coverDataList.Clear();
            CurrentDisplayManagers.coverData myCoverData = new CurrentDisplayManagers.coverData();
            myCoverData.xStart = 200;
            myCoverData.xEnd = 950;
            myCoverData.bgClipId = -1;
            myCoverData.isAvailable = true;
            myCoverData.isRoomSettings = true;
            coverDataList.Add(myCoverData);
        }

        /// <summary>
        /// The two keys drive this scene. Holding OPP_KeyA removes the key pickup and changes the
        /// left lockers' examine id, and holding OPP_KeyB changes the right lockers' examine id.
        /// </summary>
        void PPO_LockerRoom(List<CurrentDisplayManagers.coverData> coverDataList, VariablesPerm myVariablesPerm)
        {
            addClips("Background", "OPP_LockerRoomBG", "OPP_Compressed", 500, false, false, false, 0, 0, .1f);
            addClips("Background", "OPP_LockerRoomFrontLockers", "OPP_Compressed", 501, false, false, false, 0, 0, .7f);
            changeClipOffset(501, new Vector2(0, 334));
            addClips("Background", "OPP_LockerRoomLeftSign", "OPP", 502, false, false, false, 0, 0, .11f);
            changeClipOffset(502, new Vector2(134, 160));
            addClips("Background", "OPP_LockerRoomRightSign", "OPP", 503, false, false, false, 0, 0, .121f);
            changeClipOffset(503, new Vector2(945, 162));
            addClips("Background", "OPP_Showerroom", "OPP", 504, false, false, false, 0, 0, .121f);
            changeClipOffset(504, new Vector2(508, 158));
            addClips("Background", "KeyA_ChangingRoom", "OPP", 505, false, false, false, 0, 0, .121f);
            changeClipOffset(505, new Vector2(470, 543));
            addClips("Background", "OPP_LockersLeft", "OPP", 506, false, false, false, 0, 0, .121f);
            changeClipOffset(506, new Vector2(150, 269));
            addClips("Background", "OPP_LockersRight", "OPP", 507, false, false, false, 0, 0, .121f);
            changeClipOffset(507, new Vector2(732, 266));
            BGStateData myData = new BGStateData();
            myData.clipId = 500;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 501;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 502;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 1;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 503;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 2;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 504;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 3;
            stateData.Add(myData);
            // The key pickup, clip 505, is listed only while OPP_KeyA is not in inventory. Its
            // examine id, 4, is fixed.
            if (!myVariablesPerm.checkForInventory("OPP_KeyA"))
            {
                myData = new BGStateData();
                myData.clipId = 505;
                myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
                myData.isActive = true;
                myData.isDisplayAble = true;
                myData.examineDataID = 4;
                stateData.Add(myData);
            }
            // The left lockers' entry is always added; only its examine id and passed variable
            // change below.
            myData = new BGStateData();
            myData.clipId = 506;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            // This is a three-way choice. Without OPP_KeyA the id is 5. With the key and
            // TransferUpgradeA unset, the id is 112 and the entry names TransferUpgradeA to pass
            // on examine. With the key and the variable already set, the id is -1. For example, a
            // player holding the key gets 112 until TransferUpgradeA is set, and the next build
            // then gives -1.
            if (myVariablesPerm.checkForInventory("OPP_KeyA"))
            {
                if (!myVariablesPerm.checkForVariable("TransferUpgradeA"))
                {
                    myData.examineDataID = 112;
                    myData.variablePassedOnExam = "TransferUpgradeA";
                }
                else myData.examineDataID = -1;
            }
            else myData.examineDataID = 5;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 507;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            // The right lockers use the same choice. Without OPP_KeyB the id is 6, with the key it
            // is 113 until BlasterUpgradeA is set, and after that it is -1.
            if (myVariablesPerm.checkForInventory("OPP_KeyB"))
            {
                if (!myVariablesPerm.checkForVariable("BlasterUpgradeA"))
                {
                    myData.examineDataID = 113;
                    myData.variablePassedOnExam = "BlasterUpgradeA";
                }
                else myData.examineDataID = -1;
            }
            else myData.examineDataID = 6;
            stateData.Add(myData);
            // The cover list is reset to the shared room-settings span, as in every scene here.
            coverDataList.Clear();
            CurrentDisplayManagers.coverData myCoverData = new CurrentDisplayManagers.coverData();
            myCoverData.xStart = 200;
            myCoverData.xEnd = 950;
            myCoverData.bgClipId = -1;
            myCoverData.isAvailable = true;
            myCoverData.isRoomSettings = true;
            coverDataList.Add(myCoverData);
        }

        /// <summary>
        /// The lobby adds no clip 501 and no state entry for 501. It is the only scene in this file
        /// that also registers power data.
        /// </summary>
        void PPO_Lobby(List<CurrentDisplayManagers.coverData> coverDataList, VariablesPerm myVariablesPerm)
        {
            addClips("Background", "OPP_LobbyBG", "OPP_Compressed", 500, false, false, false, 0, 0, .1f);
            addClips("Background", "OPP_LobbySignLeft", "OPP", 502, false, false, false, 0, 0, .11f);
            changeClipOffset(502, new Vector2(199, 172));
            addClips("Background", "OPP_LobbySignRight", "OPP", 503, false, false, false, 0, 0, .121f);
            changeClipOffset(503, new Vector2(848, 307));
            addClips("Background", "OPP_LobbyElevator", "OPP", 504, false, false, false, 0, 0, .121f);
            changeClipOffset(504, new Vector2(421, 167));
            addClips("Background", "OPP_LobbyKiosick", "OPP", 505, false, false, false, 0, 0, .121f);
            changeClipOffset(505, new Vector2(295, 294));
            addClips("Background", "OPP_LobbyManual", "OPP", 506, false, false, false, 0, 0, .121f);
            changeClipOffset(506, new Vector2(764, 280));
            addClips("Background", "DataFragB_ChangingRoom", "OPP", 507, false, false, false, 0, 0, .121f);
            // The same fragment art as the power room is placed here at scale .7 rather than .5.
            changeClipPositionPlusScale(507, new Vector2(820, 409), .7f);
            BGStateData myData = new BGStateData();
            myData.clipId = 500;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 502;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 1;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 503;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 2;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 504;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 3;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 505;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            // Of the fixtures 502 to 506, the kiosk entry, clip 505, is the only one that does not
            // set isDisplayAble to false. Its examine id is 4.
            myData.examineDataID = 4;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 506;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 5;
            stateData.Add(myData);
            // The lobby's copy of fragment 110 is tracked by DF_110C. Once that variable is set,
            // the entry is no longer added.
            if (!myVariablesPerm.checkForVariable("DF_110C"))
            {
                myData = new BGStateData();
                myData.clipId = 507;
                myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
                myData.isActive = true;
                myData.isDisplayAble = true;
                myData.examineDataID = 110;
                myData.variablePassedOnExam = "DF_110C";
                stateData.Add(myData);
            }
            coverDataList.Clear();
            CurrentDisplayManagers.coverData myCoverData = new CurrentDisplayManagers.coverData();
            myCoverData.xStart = 200;
            myCoverData.xEnd = 950;
            myCoverData.bgClipId = -1;
            myCoverData.isAvailable = true;
            myCoverData.isRoomSettings = true;
            coverDataList.Add(myCoverData);

            // resetPowerData runs before the single addPowerData call. That call adds one entry
            // with id 1, labelled Elevator, with three numbers and three colours passed as given.
            resetPowerData();
            addPowerData(1, "Elevator", 7, 5, 21, PowerData.color.Orange, PowerData.color.Green, PowerData.color.Purple);
        }

        /// <summary>
        /// The hallway places the fragment art with a plain offset rather than the
        /// position-plus-scale call used in the power room and lobby.
        /// </summary>
        void PPO_Hallway(List<CurrentDisplayManagers.coverData> coverDataList, VariablesPerm myVariablesPerm)
        {
            addClips("Background", "OPP_Hallway", "OPP_Compressed", 500, false, false, false, 0, 0, .1f);
            addClips("Background", "OPP_HallwayDoorRight", "OPP", 502, false, false, false, 0, 0, .11f);
            changeClipOffset(502, new Vector2(919, 227));
            addClips("Background", "OPP_HallwayDoorLeft", "OPP", 503, false, false, false, 0, 0, .11f);
            changeClipOffset(503, new Vector2(311, 222));
            addClips("Background", "OPP_HallwayDoorMiddle", "OPP", 504, false, false, false, 0, 0, .11f);
            changeClipOffset(504, new Vector2(528, 224));
            addClips("Background", "OPP_HallwaySignBack", "OPP", 505, false, false, false, 0, 0, .11f);
            changeClipOffset(505, new Vector2(444, 524));
            addClips("Background", "DataFragB_ChangingRoom", "OPP", 506, false, false, false, 0, 0, .11f);
            changeClipOffset(506, new Vector2(724, 386));
            BGStateData myData = new BGStateData();
            myData.clipId = 500;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            stateData.Add(myData);
            myData = new BGStateData();
            // Here the examine ids do not follow clip order. Clip 502 gets 1, clip 503 gets 3, and
            // clip 504 gets 2.
            myData.clipId = 502;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 1;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 503;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 3;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 504;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 2;
            stateData.Add(myData);
            myData = new BGStateData();
            myData.clipId = 505;
            myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            myData.isActive = true;
            myData.isDisplayAble = false;
            myData.examineDataID = 4;
            stateData.Add(myData);
            // The hallway's copy of fragment 110 depends on DF_110B. Like the suit-up fragment, it
            // leaves isDisplayAble unset.
            if (!myVariablesPerm.checkForVariable("DF_110B"))
            {
                myData = new BGStateData();
                myData.clipId = 506;
                myData.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
                myData.isActive = true;
                myData.examineDataID = 110;
                myData.variablePassedOnExam = "DF_110B";
                stateData.Add(myData);
            }
            // The caller's cover list ends with only the shared room-settings span from 200 to
            // 950.
            coverDataList.Clear();
            CurrentDisplayManagers.coverData myCoverData = new CurrentDisplayManagers.coverData();
            myCoverData.xStart = 200;
            myCoverData.xEnd = 950;
            myCoverData.bgClipId = -1;
            myCoverData.isAvailable = true;
            myCoverData.isRoomSettings = true;
            coverDataList.Add(myCoverData);
        }


    }
}

/*
 * Builds the display data for Room B and two corridors. Each room method first registers image
 * clips with addClips under numeric clip ids and places them with changeClipOffset or
 * changeOrigin. It then creates one BGStateData record per background clip and appends it to
 * stateData, adds cover ranges to the caller's list, and finally calls resetPowerData and
 * addPowerData. The records point at each other through clip ids in damagedNextClipId,
 * variableActionNextClipId and defaultDamageTagClipId, so renumbering a clip means updating every
 * record that names it. getBGBasePosition reads a registered clip's position back from the display
 * library, so it is called only after that clip has been added.
 */
using System.Collections.Generic;
using System.Linq;
using GenericActionGameDisplay;
using Microsoft.Xna.Framework;
using GenericActionGameDisplay.Data;

namespace StoryData
{
    internal partial class DataLoader
    {
        /// <summary>
        /// Sets up Room B: eighteen background clips with ids 500 to 517 and two PendingDamage
        /// clips, 525 and 526, followed by one state record for each of the eighteen. Unlike the
        /// corridor methods, it clears stateData and coverDataList before filling them, so
        /// afterwards both hold only Room B's entries.
        /// </summary>
        private void BGRoomB_5(List<CurrentDisplayManagers.coverData> coverDataList)
        {
            //base room A
            addClips("Background", "BaseRoomA", "BaseRoomACompressed", 500, false, false, false, 0, 0, .101f);
            // Clips 500, 501 and 510 get no changeClipOffset call. Every other background clip in
            // this room is placed by one, right after it is added.
            addClips("Background", "BaseRoomSky", "BaseRoomACompressed", 501, false, false, false, 0, 0, .1f);
            addClips("Background", "BaseRoomJumpTube", "BaseRoomACompressed", 502, false, false, false, 0, 0, .3f);
            changeClipOffset(502, new Vector2(235, 218));
            // Clips 503 and 504 use the same image and offset, so the DoorClose action on 503
            // swaps in 504 at the same spot. In their addClips calls they differ only in the first
            // flag and in the second integer (0 against 5).
            addClips("Background", "PlatformLeftDoorClose", "BaseRoomA", 503, false, false, false, 0, 0, .31f);
            changeClipOffset(503, new Vector2(996, 83));
            addClips("Background", "PlatformLeftDoorClose", "BaseRoomA", 504, true, false, false, 0, 5, .31f);
            changeClipOffset(504, new Vector2(996, 83));
            addClips("Background", "PlatformRightBase", "BaseRoomA", 505, false, false, false, 0, 0, .31f);
            changeClipOffset(505, new Vector2(0, 9));
            // Pairs 506/507 and 508/509 follow one pattern. Each pair has the same image, offset
            // and final value. The second clip of each pair sets the first flag and a second
            // integer of 10, and it is the clip that the platform's record moves to.
            addClips("Background", "PlatformSoloLeft", "BaseRoomA", 506, false, false, false, 0, 0, .311f);
            changeClipOffset(506, new Vector2(629, 175));
            addClips("Background", "PlatformSoloLeft", "BaseRoomA", 507, true, false, false, 0, 10, .311f);
            changeClipOffset(507, new Vector2(629, 175));
            addClips("Background", "PlatformSoloRight", "BaseRoomA", 508, false, false, false, 0, 0, .311f);
            changeClipOffset(508, new Vector2(168, 115));
            addClips("Background", "PlatformSoloRight", "BaseRoomA", 509, true, false, false, 0, 10, .311f);
            changeClipOffset(509, new Vector2(168, 115));
            // Clips 511 and 512 share the offset (1001, 140). Record 511 names 512 both as its
            // damage target and as its DoorClose target, so either path shows the destroyed
            // control in the same place.
            addClips("Background", "DoorControlBlink", "BaseRoomA", 511, true, true, false, 0, 10, .3101f);
            changeClipOffset(511, new Vector2(1001, 140));
            addClips("Background", "DoorControlDestroyed", "BaseRoomA", 512, true, false, false, 0, 10, .3101f);
            changeClipOffset(512, new Vector2(1001, 140));
            // Each door has an intact and a damaged clip at one offset: 513 and 515 at (488, 359),
            // and 514 and 516 at (1039, 360). Each pair also shares the final value .1011.
            addClips("Background", "BaseADoorA", "BaseRoomA", 513, false, false, false, 0, 0, .1011f);
            changeClipOffset(513, new Vector2(488, 359));
            addClips("Background", "BaseADoorADamaged", "BaseRoomA", 515, false, false, false, 0, 0, .1011f);
            changeClipOffset(515, new Vector2(488, 359));
            addClips("Background", "BaseADoorB", "BaseRoomA", 514, false, false, false, 0, 0, .1011f);
            changeClipOffset(514, new Vector2(1039, 360));
            addClips("Background", "BaseADoorBDamaged", "BaseRoomA", 516, false, false, false, 0, 0, .1011f);
            changeClipOffset(516, new Vector2(1039, 360));

            // Clip 510 is added with a final value of .8, the highest among this room's clips. Its
            // record below is one of only two FGBasic records here; the crate 517 is the other.
            addClips("Background", "BaseRoomGlowVinette", "BaseRoomACompressed", 510, false, false, false, 0, 0, .8f);

            // Clips 525 and 526 are placed with changeOrigin instead of changeClipOffset, and no
            // state record is built for them. They are reached only through the
            // defaultDamageTagClipId fields below.
            addClips("PendingDamage", "BackHit", "BaseRoomACompressed", 525, false, false, false, 0, 0, 0f);
            changeOrigin(525, new Vector2(7, 4));
            addClips("PendingDamage", "CeilingHit", "BaseRoomACompressed", 526, false, false, false, 0, 0, 0f);
            changeOrigin(526, new Vector2(20, 9));

            // The crate clip is added after the PendingDamage clips, but it still gets its own
            // state record at the end of the list.
            addClips("Background", "CrateRoomA", "BaseRoomA", 517, false, false, false, 0, 0, .3111f);
            changeClipOffset(517, new Vector2(443, 487));

            // Clearing stateData here means the records added below form the whole state list for
            // Room B. The corridor methods add their records without this step.
            stateData.Clear();

            /////////////////////////////////////
            //add the back walls 
            BGStateData dataPoint = new BGStateData();
            // Clip 500 is the only record in this method with isDefaultDamageClip set. Its
            // damagedNextClipId points back at itself.
            dataPoint.clipId = 500;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            //this clip is just the default hit
            dataPoint.isDefaultDamageClip = true;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Records 501 and 502 are the only ones here that pair defaultDamageTagClipId 526 with
            // the GlassHitReverb sound. Every other record in this room uses 525 and sets no
            // damageSFX.
            dataPoint.clipId = 501;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            dataPoint.damageSFX = "GlassHitReverb";
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 526;
            stateData.Add(dataPoint);

            /////////////
            //add the main wall pieces
            dataPoint = new BGStateData();
            dataPoint.clipId = 502;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 526;
            dataPoint.damageSFX = "GlassHitReverb";
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Left door record: the DoorClose action leads to 504 with the DoorClosedBig sound,
            // while damage points back at 503 itself. Its damageThreshHold of 10 matches the door
            // control records in the corridors.
            dataPoint.clipId = 503;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            dataPoint.isActive = true;
            dataPoint.damageThreshHold = 10;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            dataPoint.variableAction = "DoorClose";
            dataPoint.variableSFX = "DoorClosedBig";
            dataPoint.variableActionNextClipId = 504;

            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Record 504 never sets isActive, so it keeps the BGStateData default for that field.
            // It has no action of its own, so once it is reached the door has no further variable
            // step.
            dataPoint.clipId = 504;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            dataPoint.clipId = 505;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Left platform: isTargetOnlyDamage is set, a DamageSpecial target rectangle is
            // attached, and both damage and the LeftPlatformDown action lead to 507. The rectangle
            // is passed along with the position that getBGBasePosition reads for clip 506, which
            // is why 506 must already be added and offset above.
            dataPoint.clipId = 506;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            dataPoint.isActive = true;
            dataPoint.examineDataID = 8;
            dataPoint.damageThreshHold = 100;
            dataPoint.variableAction = "LeftPlatformDown";
            dataPoint.variableActionNextClipId = 507;
            dataPoint.variableSFX = "ExplosionRobot";
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            dataPoint.isTargetOnlyDamage = true;
            dataPoint.addTargetRectable(new Rectangle(857, 217, 124, 51), BGStateData.targetRectangles.targetTypeEnum.DamageSpecial, getBGBasePosition(506));
            dataPoint.damagedNextClipId = 507;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Record 507 starts inactive and reuses the rectangle (857, 217, 124, 51) with its own
            // clip's position, which has the same offset as 506. It has no variableAction, and its
            // damage target is itself.
            dataPoint.clipId = 507;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            dataPoint.isActive = false;
            dataPoint.examineDataID = 9;
            dataPoint.damagedNextClipId = 507;

            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            dataPoint.addTargetRectable(new Rectangle(857, 217, 124, 51), BGStateData.targetRectangles.targetTypeEnum.DamageSpecial, getBGBasePosition(507));
            stateData.Add(dataPoint);


            dataPoint = new BGStateData();
            // The right platform mirrors 506. It uses the rectangle (172, 196, 128, 50),
            // examineDataID 7 and the RightPlatformDown action, and both damage and the action
            // lead to 509.
            dataPoint.clipId = 508;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            dataPoint.isActive = true;
            dataPoint.isTargetOnlyDamage = true;
            dataPoint.addTargetRectable(new Rectangle(172, 196, 128, 50), BGStateData.targetRectangles.targetTypeEnum.DamageSpecial, getBGBasePosition(508));
            dataPoint.damageThreshHold = 100;
            dataPoint.examineDataID = 7;
            dataPoint.variableAction = "RightPlatformDown";
            dataPoint.variableSFX = "ExplosionRobot";
            dataPoint.variableActionNextClipId = 509;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            dataPoint.damagedNextClipId = 509;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Record 509 starts inactive, keeps the same rectangle, and points damage back at
            // itself. It shares examineDataID 9 with 507, so both lowered platforms use one
            // examine entry.
            dataPoint.clipId = 509;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            dataPoint.isActive = false;
            dataPoint.damagedNextClipId = 509;
            dataPoint.addTargetRectable(new Rectangle(172, 196, 128, 50), BGStateData.targetRectangles.targetTypeEnum.DamageSpecial, getBGBasePosition(509));
            dataPoint.examineDataID = 9;
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            /////////////
            //add the overlay
            dataPoint = new BGStateData();
            // The vignette overlay is FGBasic and active, and damage points back at itself. It has
            // no action.
            dataPoint.clipId = 510;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.FGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Door control: this is the only record in Room B with both snappable flags set.
            // Damage and the DoorClose action both lead to 512, and hasDamageEffect adds a
            // SmokePlume effect at (1024, 174), depth 0.3201. It shares the DoorClose action name
            // with record 503, and each names its own next clip.
            dataPoint.clipId = 511;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            dataPoint.isActive = true;
            dataPoint.isExploreSnappable = true;
            dataPoint.isActionSnappable = true;
            dataPoint.damagedNextClipId = 512;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;

            dataPoint.variableAction = "DoorClose";
            dataPoint.variableSFX = "DoorControlDestroyed";
            dataPoint.variableActionNextClipId = 512;
            dataPoint.hasDamageEffect = true;
            dataPoint.effectType = Game1.StateEffectParticles.SmokePlume;
            dataPoint.effectDamagePosition = new Vector2(1024, 174);
            dataPoint.effectDamageDepth = 0.3201f;
            dataPoint.examineDataID = 3;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Record 512, the destroyed control, sets only examineDataID beyond the usual fields.
            // isActive is left at its default, and damage points back at itself.
            dataPoint.clipId = 512;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.MGBase;
            dataPoint.examineDataID = 6;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Door A changes to the damaged 515 only through the DoorABlasted action, because
            // damagedNextClipId names 513 itself. It carries an Explosions effect at (531, 392),
            // depth 0.3201.
            dataPoint.clipId = 513;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;

            dataPoint.examineDataID = 1;
            dataPoint.hasDamageEffect = true;
            dataPoint.effectType = Game1.StateEffectParticles.Explosions;
            dataPoint.effectDamagePosition = new Vector2(531, 392);
            dataPoint.effectDamageDepth = 0.3201f;
            dataPoint.variableAction = "DoorABlasted";
            dataPoint.variableSFX = "DoorControlDestroyed";
            dataPoint.variableActionNextClipId = 515;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Record 515 starts inactive until DoorABlasted swaps it in. Its SmokePlume effect
            // uses (1024, 174), the same position as the control record 511.
            dataPoint.clipId = 515;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = false;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            dataPoint.examineDataID = 2;
            dataPoint.hasDamageEffect = true;
            dataPoint.effectType = Game1.StateEffectParticles.SmokePlume;
            dataPoint.effectDamagePosition = new Vector2(1024, 174);
            dataPoint.effectDamageDepth = 0.3201f;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Door B follows door A's pattern: the DoorBDamaged action leads to 516, damage points
            // back at itself, and an Explosions effect is placed at (1079, 402).
            dataPoint.clipId = 514;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            dataPoint.variableAction = "DoorBDamaged";
            dataPoint.variableActionNextClipId = 516;
            dataPoint.examineDataID = 4;
            dataPoint.hasDamageEffect = true;
            dataPoint.effectType = Game1.StateEffectParticles.Explosions;
            dataPoint.effectDamagePosition = new Vector2(1079, 402);
            dataPoint.effectDamageDepth = 0.3201f;
            dataPoint.variableSFX = "DoorControlDestroyed";
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Record 516 starts inactive, has no effect or action, and uses examineDataID 5.
            dataPoint.clipId = 516;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = false;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            dataPoint.examineDataID = 5;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // The crate record sets no damagedNextClipId, so that field keeps its BGStateData
            // default, unlike every other record in this room.
            dataPoint.clipId = 517;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.FGBasic;
            dataPoint.isActive = true;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            // Room B gets two cover entries: a narrow range from x 420 to 531, and a wider range
            // from 300 to 900 marked isRoomSettings. Because the list is cleared first, only these
            // two remain in it.
            coverDataList.Clear();
            CurrentDisplayManagers.coverData covdat = new CurrentDisplayManagers.coverData();
            covdat.xStart = 420;
            covdat.xEnd = 531;
            covdat.isAvailable = true;
            coverDataList.Add(covdat);
            covdat = new CurrentDisplayManagers.coverData();
            covdat.xStart = 300;
            covdat.xEnd = 900;
            covdat.isAvailable = true;
            covdat.isRoomSettings = true;
            coverDataList.Add(covdat);

            //POWER POINTS

            resetPowerData();
            // Both Security Door entries use the same three colours and the same second and fourth
            // numbers (5 and 7). They differ only in the id, 1 or 2, and in the third argument, 6
            // or 8.
            addPowerData(1, "Security Door", 6, 5, 7, PowerData.color.Orange, PowerData.color.Green, PowerData.color.Purple);
            addPowerData(2, "Security Door", 8, 5, 7, PowerData.color.Orange, PowerData.color.Green, PowerData.color.Purple);

        }

        /// <summary>
        /// Looks up a clip by id in masterCollection.displayLibrary and returns its position field.
        /// The freshly made DisplayDataClips is replaced through getClip's out argument, so the
        /// returned value comes from that lookup, and Vector2.Zero is only the local's starting
        /// value. In this file it is called for clips 506 to 509, each after that clip was added
        /// and offset.
        /// </summary>
        private Vector2 getBGBasePosition(int clipId)
        {
            Vector2 returnPosition = Vector2.Zero;

            DisplayDataClips clip = new DisplayDataClips();
            masterCollection.displayLibrary.getClip(clipId, out clip);
            returnPosition = clip.position;

            return returnPosition;
        }

        /// <summary>
        /// Sets up corridor A: an FGBasic backdrop 500, a door with a second copy 511, a status
        /// light that goes from 503 to 504, a door control that goes from 505 to 507, a flash clip
        /// 506 and a glow clip 550. Neither stateData nor coverDataList is cleared here, so the
        /// records and the cover range are added to whatever those lists already hold.
        /// </summary>
        private void BGCorridorA_2(List<CurrentDisplayManagers.coverData> coverDataList)
        {
            //clip 500 un damaged image  
            addClips("Background", "CorridorAFG", "CorridorA", 500, false, false, false, 0, 0, .4f);

            // Clips 501 and 511 load the same image at the same offset. The DoorDamaged action on
            // 501 swaps to 511, and the two records differ in examineDataID (12 and 13) and in
            // isActive.
            addClips("Background", "CorridorADoorOnly", "CorridorA", 501, false, false, false, 0, 0, .1f);
            changeClipOffset(501, new Vector2(478, 193));
            addClips("Background", "CorridorADoorOnly", "CorridorA", 511, false, false, false, 0, 0, .1f);
            changeClipOffset(511, new Vector2(478, 193));
            // The frame is offset to (445, 182), a little up and left of the door at (478, 193).
            addClips("Background", "CorridorADoorFrame", "CorridorA", 502, false, false, false, 0, 0, .11f);
            changeClipOffset(502, new Vector2(445, 182));

            addClips("Background", "CorridorADoorStatusGreen", "CorridorA", 503, false, false, false, 0, 0, .121f);
            changeClipOffset(503, new Vector2(560, 178));

            addClips("Background", "CorridorADoorStatusRed", "CorridorA", 504, false, false, false, 0, 0, .121f);
            changeClipOffset(504, new Vector2(561, 179));

            addClips("Background", "CorridorADoorControl", "CorridorA", 505, false, false, false, 0, 0, .122f);
            changeClipOffset(505, new Vector2(668, 254));
            addClips("Background", "CorridorADoorControlDamaged", "CorridorA", 507, false, false, false, 0, 0, .122f);
            changeClipOffset(507, new Vector2(670, 256));

            // Clips 506 and 550 come from the CorridorACompress sheet, like 525. The flash 506
            // starts inactive, and its record carries the GunFlash action.
            addClips("Background", "CorridorAFlash.png", "CorridorACompress", 506, false, false, false, 0, 0, .412f);
            changeClipOffset(506, new Vector2(351, 136));

            // The glow is offset to (137, 285) with a final value of 0.8, the same value Room B
            // uses for its vignette.
            addClips("Background", "CorridorAGlow.exr", "CorridorACompress", 550, false, false, false, 0, 0, 0.8f);
            changeClipOffset(550, new Vector2(137, 285));

            // As in Room B, 525 is placed with changeOrigin and is reached only through
            // defaultDamageTagClipId.
            addClips("PendingDamage", "BackHit", "CorridorACompress", 525, false, false, false, 0, 0, 0f);
            changeOrigin(525, new Vector2(7, 4));

            //this is the background that never changes (will this ever change?)
            BGStateData dataPoint = new BGStateData();
            // The backdrop is the only FGBasic record in this corridor; every other record is
            // BGBasic. Damage points back at itself.
            dataPoint.clipId = 500;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.FGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            //door fram (behind)
            dataPoint = new BGStateData();
            // The door record is explore snappable, and DoorDamaged moves it to 511. Damage alone
            // leaves it on 501.
            dataPoint.clipId = 501;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.examineDataID = 12;
            dataPoint.variableAction = "DoorDamaged";
            dataPoint.variableActionNextClipId = 511;
            dataPoint.isExploreSnappable = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            dataPoint.clipId = 511;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = false;
            dataPoint.examineDataID = 13;
            dataPoint.isExploreSnappable = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            //door frame
            dataPoint = new BGStateData();
            // The frame is active with no action, and damage points back at itself.
            dataPoint.clipId = 502;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);
            //damaged textured
            dataPoint = new BGStateData();
            // Status light: DoorDamaged moves 503 to 504 with an Explosions effect at (676, 261),
            // depth 0.2201, and the DoorControlDestroyed sound. Records 501, 503 and 505 all carry
            // DoorDamaged, each naming its own next clip.
            dataPoint.clipId = 503;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.variableAction = "DoorDamaged";
            dataPoint.variableSFX = "DoorControlDestroyed";
            dataPoint.hasDamageEffect = true;
            dataPoint.effectType = Game1.StateEffectParticles.Explosions;
            dataPoint.effectDamagePosition = new Vector2(676, 261);
            dataPoint.effectDamageDepth = 0.2201f;
            dataPoint.variableActionNextClipId = 504;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);
            dataPoint = new BGStateData();
            // Record 504 sets only its id, type and isActive = false. Its damage, tag and action
            // fields stay at the BGStateData defaults.
            dataPoint.clipId = 504;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = false;
            stateData.Add(dataPoint);

            //damaged textured
            dataPoint = new BGStateData();
            // Door control: both damage and DoorDamaged lead to 507. It has a damageThreshHold of
            // 10 and an Explosions effect at the same position as 503. Unlike 503, it sets no
            // effectDamageDepth and no variableSFX.
            dataPoint.clipId = 505;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = 507;
            dataPoint.variableAction = "DoorDamaged";
            dataPoint.variableActionNextClipId = 507;

            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            dataPoint.damageThreshHold = 10;
            dataPoint.hasDamageEffect = true;
            dataPoint.effectType = Game1.StateEffectParticles.Explosions;
            dataPoint.effectDamagePosition = new Vector2(676, 261);
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Record 507 starts inactive and sets only the tag clip 525 beyond its id and type.
            dataPoint.clipId = 507;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = false;
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Records 506 and 550 are the only ones here with damagedNextClipId -1 rather than a
            // clip id. Record 506 starts inactive with the GunFlash action and no next clip, while
            // 550 stays active with no action.
            dataPoint.clipId = 506;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = false;
            dataPoint.variableAction = "GunFlash";
            dataPoint.damagedNextClipId = -1;
            stateData.Add(dataPoint);
            dataPoint = new BGStateData();
            dataPoint.clipId = 550;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = -1;
            stateData.Add(dataPoint);

            // Corridor A gets a single cover range from x 300 to 800, marked isRoomSettings.
            CurrentDisplayManagers.coverData covdat = new CurrentDisplayManagers.coverData();
            covdat.xStart = 300;
            covdat.xEnd = 800;
            covdat.isAvailable = true;
            covdat.isRoomSettings = true;
            coverDataList.Add(covdat);

            // One Security Door entry with id 2, using the same colours and the same second and
            // fourth numbers as Room B; the third argument is 3.
            resetPowerData();
            addPowerData(2, "Security Door", 3, 5, 11, PowerData.color.Orange, PowerData.color.Green, PowerData.color.Purple);
        }

        /// <summary>
        /// Builds corridor B from the corridor A images, the same as BGCorridorA_2 apart from these
        /// points. It uses a CorridorBBackground backdrop at .3 instead of .4 and adds a
        /// CorridorBBack clip 510. The flash 506 is at .312 instead of .412, and the CorridorBGlow
        /// clip 550 gets no offset. The door uses examineDataIDs 15 and 16, and 501, 511 and 502
        /// have isDisplayAble = false. As in corridor A, stateData and coverDataList are appended
        /// to without being cleared.
        /// </summary>
        private void BGCorridorB_4(List<CurrentDisplayManagers.coverData> coverDataList)
        {
            //clip 500 un damaged image  
            addClips("Background", "CorridorBBackground", "CorridorA", 500, false, false, false, 0, 0, .3f);

            addClips("Background", "CorridorADoorOnly", "CorridorA", 501, false, false, false, 0, 0, .1f);
            changeClipOffset(501, new Vector2(478, 193));
            addClips("Background", "CorridorADoorOnly", "CorridorA", 511, false, false, false, 0, 0, .1f);
            changeClipOffset(511, new Vector2(478, 193));
            // Clip 510 is added at the same final value as the door clips, offset to (438, 176).
            addClips("Background", "CorridorBBack", "CorridorA", 510, false, false, false, 0, 0, .1f);
            changeClipOffset(510, new Vector2(438, 176));


            addClips("Background", "CorridorADoorFrame", "CorridorA", 502, false, false, false, 0, 0, .11f);
            changeClipOffset(502, new Vector2(445, 182));
            addClips("Background", "CorridorADoorStatusGreen", "CorridorA", 503, false, false, false, 0, 0, .121f);
            changeClipOffset(503, new Vector2(560, 178));

            addClips("Background", "CorridorADoorStatusRed", "CorridorA", 504, false, false, false, 0, 0, .121f);
            changeClipOffset(504, new Vector2(561, 179));

            addClips("Background", "CorridorADoorControl", "CorridorA", 505, false, false, false, 0, 0, .122f);
            changeClipOffset(505, new Vector2(668, 254));
            addClips("Background", "CorridorADoorControlDamaged", "CorridorA", 507, false, false, false, 0, 0, .122f);
            changeClipOffset(507, new Vector2(670, 256));

            addClips("Background", "CorridorAFlash.png", "CorridorACompress", 506, false, false, false, 0, 0, .312f);
            changeClipOffset(506, new Vector2(351, 136));
            // Unlike corridor A's glow, 550 gets no changeClipOffset call here.
            addClips("Background", "CorridorBGlow", "CorridorACompress", 550, false, false, false, 0, 0, 0.8f);

            addClips("PendingDamage", "BackHit", "CorridorACompress", 525, false, false, false, 0, 0, 0f);
            changeOrigin(525, new Vector2(7, 4));

            //this is the background that never changes (will this ever change?)
            BGStateData dataPoint = new BGStateData();
            // The backdrop is the only FGBasic record in this corridor, as in corridor A.
            dataPoint.clipId = 500;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.FGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            //door fram (behind)
            dataPoint = new BGStateData();
            // The door record matches corridor A's, except that isDisplayAble is false and
            // examineDataID is 15. DoorDamaged still leads to 511.
            dataPoint.clipId = 501;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.examineDataID = 15;
            dataPoint.isDisplayAble = false;
            dataPoint.variableAction = "DoorDamaged";
            dataPoint.variableActionNextClipId = 511;
            dataPoint.isExploreSnappable = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Record 511 is also non-displayable and starts inactive, with examineDataID 16.
            dataPoint.clipId = 511;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = false;
            dataPoint.isDisplayAble = false;
            dataPoint.examineDataID = 16;
            dataPoint.isExploreSnappable = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            //door frame
            dataPoint = new BGStateData();
            // Record 510 leaves isDisplayAble at its default, unlike 502 below.
            dataPoint.clipId = 510;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            //door frame
            dataPoint = new BGStateData();
            // Frame 502 is set non-displayable here, while its clip is still added above with the
            // same offset as in corridor A.
            dataPoint.clipId = 502;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.isDisplayAble = false;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);
            //damaged textured
            dataPoint = new BGStateData();
            // Identical to corridor A's status light: DoorDamaged leads to 504, with an Explosions
            // effect at (676, 261), depth 0.2201.
            dataPoint.clipId = 503;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.variableAction = "DoorDamaged";
            dataPoint.variableSFX = "DoorControlDestroyed";
            dataPoint.hasDamageEffect = true;
            dataPoint.effectType = Game1.StateEffectParticles.Explosions;
            dataPoint.effectDamagePosition = new Vector2(676, 261);
            dataPoint.effectDamageDepth = 0.2201f;
            dataPoint.variableActionNextClipId = 504;
            dataPoint.damagedNextClipId = dataPoint.clipId;
            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);
            dataPoint = new BGStateData();
            // As in corridor A, 504 sets only its id, type and isActive = false.
            dataPoint.clipId = 504;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = false;
            stateData.Add(dataPoint);

            //damaged textured
            dataPoint = new BGStateData();
            // Identical to corridor A's control: damage and DoorDamaged lead to 507, with
            // damageThreshHold 10 and no effectDamageDepth.
            dataPoint.clipId = 505;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = 507;
            dataPoint.variableAction = "DoorDamaged";
            dataPoint.variableActionNextClipId = 507;

            //this the effect that pends back from a basic damage effect
            dataPoint.defaultDamageTagClipId = 525;
            dataPoint.damageThreshHold = 10;
            dataPoint.hasDamageEffect = true;
            dataPoint.effectType = Game1.StateEffectParticles.Explosions;
            dataPoint.effectDamagePosition = new Vector2(676, 261);

            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Record 507 starts inactive and sets only the tag clip 525.
            dataPoint.clipId = 507;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = false;
            dataPoint.defaultDamageTagClipId = 525;
            stateData.Add(dataPoint);

            dataPoint = new BGStateData();
            // Records 506 and 550 again use -1 for damagedNextClipId. Record 506 starts inactive
            // with GunFlash, and 550 stays active.
            dataPoint.clipId = 506;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = false;
            dataPoint.variableAction = "GunFlash";
            dataPoint.damagedNextClipId = -1;
            stateData.Add(dataPoint);
            dataPoint = new BGStateData();
            dataPoint.clipId = 550;
            dataPoint.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            dataPoint.isActive = true;
            dataPoint.damagedNextClipId = -1;
            stateData.Add(dataPoint);

            // Same cover range as corridor A: x 300 to 800 with isRoomSettings.
            CurrentDisplayManagers.coverData covdat = new CurrentDisplayManagers.coverData();
            covdat.xStart = 300;
            covdat.xEnd = 800;
            covdat.isAvailable = true;
            covdat.isRoomSettings = true;
            coverDataList.Add(covdat);

            // Same as corridor A's power entry except that the third argument is 5 rather than 3.
            resetPowerData();
            addPowerData(2, "Security Door", 5, 5, 11, PowerData.color.Orange, PowerData.color.Green, PowerData.color.Purple);

        }
    }
}

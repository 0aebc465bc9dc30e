namespace GenericActionGameDisplay
{
    public static class EnemyDisplayManager
    {
        /// <summary>
        /// The rooms whose enemy AI DataLoader sets up; each id is the story room it belongs to.
        /// </summary>
        public static class managerUserId
        {
            public const int RoomA = 1;
            public const int LowerLevel = 2;
            public const int CorridorA = 4;
            public const int RoomB = 5;
            public const int OutSideCEO = 16;
            public const int TrainRoomA = 100;
            public const int TrainRoomB = 101;
            public const int LowerLevelA = 103;
            public const int LowerLevelB = 104;
            public const int LowerLevelC = 105;
            public const int PPO_Exit = 118;
        }
    }
}

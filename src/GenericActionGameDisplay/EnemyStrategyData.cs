using System.Collections.Generic;

namespace GenericActionGameDisplay
{
    /// <summary>
    /// One strategy of an enemy's behaviour: whether it loops, where it exits to, and the
    /// strategies it may break into, each with its odds.
    /// </summary>
    public class EnemyStrategyData
    {
        public enum strategyTypeEnum { StartUp, Wait, Engage, Reposition }

        public class branchTypes
        {
            public int odds = 0;
            public strategyTypeEnum type = strategyTypeEnum.Wait;
        }

        public strategyTypeEnum strategyType = strategyTypeEnum.StartUp;
        public strategyTypeEnum exitStrategyType = strategyTypeEnum.Wait;
        public bool isLoop = false;
        public bool isPossibleToStartWithoutBeingCalled = false;
        public bool isBreakAble = false;
        public List<branchTypes> breakableList = new List<branchTypes>();
        public int isWounded = 0;
        public int isCritical = 0;
        public int isHeroRepeating = 0;
        public int isHeroProne = 0;
        public int isHeroCover = 0;
    }
}

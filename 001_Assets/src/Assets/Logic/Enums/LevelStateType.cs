/*
 * Level phases: two introduction steps, then gameplay, numbered 0 to 2.
 */
namespace Assets.Logic.Enums
{
    public enum LevelStateType : int
    {
        IntroduceLevel1 = 0,
        IntroduceLevel2 = 1,
        GamePlay = 2
    }

}

/*
 * Title screen pages numbered 0 to 2: main, learn and credits.
 */
namespace Assets.Logic.Enums
{
    public enum TitleStateType :int
    {
        MainScreen = 0,
        LearnScreen = 1,
        CreditsScreen = 2
    }
}

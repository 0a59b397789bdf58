/*
 * Event ids of the game's own Insights events, grouped by theme. Each id sits in the block of
 * InsightsEID that its event belongs to; callers cast the member to int.
 */
namespace Branono
{
    public class InsightsConnectionBlock
    {
        public enum GamePlay
        {
            StartGameApp = InsightsEID.CONNECTION,
            StartRateView = InsightsEID.PUSH
        }

        public enum Talk
        {
            TalkGetFbId = InsightsEID.SOCIAL_CONNECTION_FACEBOOK,
            TalkOg = InsightsEID.VIRALITY,
            TalkFriendBeaten = InsightsEID.VIRALITY + 1
        }

        public enum GameParameters
        {
            GameParametersStartView = InsightsEID.NAVIGATION + 2
        }

        public enum Debug
        {
            JailbreakActivated = InsightsEID.JAILBROKEN
        }
    }
}

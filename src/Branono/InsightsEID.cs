/*
 * Integer event identifiers, passed as eventID to TrackEvent and written under "eid" in each
 * queued event. All are multiples of 1000 except 40001, 70001 and 80001, which are the second
 * variants of social connection, earning and spending, each one above its first variant.
 */
namespace Branono
{
    public class InsightsEID
    {
        public const int CONNECTION = 10000;
        public const int SOURCE = 11000;
        public const int INSTALL = 15000;
        public const int CREATE_NEW_USER = 20000;
        public const int FTU_STEP = 30000;
        public const int SOCIAL_CONNECTION_BRANONO = 40000;
        public const int SOCIAL_CONNECTION_FACEBOOK = 40001;
        public const int START_PLAY = 45000;
        public const int END_PLAY = 50000;
        public const int REACH_LEVEL = 60000;
        public const int EARN_CREDITS_1 = 70000;
        public const int EARN_CREDITS_2 = 70001;
        public const int SPEND_CREDITS_1 = 80000;
        public const int SPEND_CREDITS_2 = 80001;
        public const int BUY = 90000;
        public const int COMPLETE_MISSION = 100000;
        public const int VIRALITY = 110000;
        public const int PAYMENT = 120000;
        public const int TOKEN = 130000;
        public const int JAILBROKEN = 140000;
        public const int NAVIGATION = 150000;
        public const int GAMEPLAY = 160000;
        public const int ACTION = 170000;
        public const int PUSH = 180000;
        public const int SPECIAL_PURCHASE = 190000;
        public const int ERROR = 200000;
        public const int LOADING = 210000;
    }
}

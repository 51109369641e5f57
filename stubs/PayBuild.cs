// Stand-in for the PayBuild billing SDK (PayBuildPayManage): there is no store here, so Pay and Restore answer the
// callback at once with TestAnswer, which is a failure ("Fail") unless a test sets it to "Success".
namespace PayBuild
{
    public class PayBuildPayManage
    {
        public delegate void PayCallBack(string result);

        public const string NotPaid = "Fail";

        // Only tests set this; the game and the start never do.
        public static string TestAnswer = NotPaid;

        // What was asked last, e.g. "Pay 3" or "Restore 4" (for tests).
        public static string LastRequest;

        public static PayBuildPayManage Instance { get; } = new PayBuildPayManage();

        public void Pay(int payId, PayCallBack callBack)
        {
            LastRequest = "Pay " + payId;
            if (callBack != null)
                callBack(TestAnswer);
        }

        public void Restore(int payId, PayCallBack callBack)
        {
            LastRequest = "Restore " + payId;
            if (callBack != null)
                callBack(TestAnswer);
        }
    }
}

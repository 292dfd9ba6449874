// Stand-in for the Skype host program's COM library (SKYPE4COMLib). Skype is not rebuilt here:
// the client is always running, and PlaceCall shows the number it was asked to call.
using System.Windows.Forms;

namespace SKYPE4COMLib
{
    public enum TUserStatus { cusUnknown = -1, cusOffline = 0, cusOnline = 1 }

    public class Client
    {
        public bool IsRunning { get { return true; } }
        public void Start(bool minimized, bool nosplash) { }
    }

    public class Conversion
    {
        public string Language { get; set; }
        public TUserStatus TextToUserStatus(string text)
        {
            return text == "ONLINE" ? TUserStatus.cusOnline : text == "OFFLINE" ? TUserStatus.cusOffline : TUserStatus.cusUnknown;
        }
    }

    public class Call
    {
        public string PartnerHandle { get; set; }
    }

    public class SkypeClass
    {
        private static TUserStatus status = TUserStatus.cusOnline;
        public Client Client { get { return new Client(); } }
        public Conversion Convert { get { return new Conversion(); } }
        public TUserStatus CurrentUserStatus { get { return status; } }
        public void ChangeUserStatus(TUserStatus newStatus) { status = newStatus; }

        public Call PlaceCall(string target, string target2, string target3, string target4)
        {
            MessageBox.Show("Calling " + target, "Skype");
            return new Call { PartnerHandle = target };
        }
    }
}

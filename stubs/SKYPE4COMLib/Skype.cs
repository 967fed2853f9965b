// Stand-in for Skype's COM library (SKYPE4COMLib), which cannot be had here. It holds only the
// members the Skype action calls: the client is not running until Start, and a call is written to
// standard output, the last number kept.
using System;

namespace SKYPE4COMLib
{
    public interface Skype
    {
        Client Client { get; }
        void PlaceCall(string target, string target2, string target3, string target4);
    }

    public class SkypeClass : Skype
    {
        private readonly Client client = new Client();

        /// <summary>
        /// The number of the last call placed through any session.
        /// </summary>
        public static string LastCall { get; private set; }

        public Client Client
        {
            get { return client; }
        }

        public void PlaceCall(string target, string target2, string target3, string target4)
        {
            LastCall = target;
            Console.WriteLine("Skype: calling " + target);
        }
    }

    public class Client
    {
        public bool IsRunning { get; private set; }

        public void Start(bool minimized, bool nosplash)
        {
            IsRunning = true;
        }
    }
}

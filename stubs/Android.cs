// Stand-in for the Android app that hosts the player and the bridge to it. HostActivity plays the
// host's activity: its methods are the ones the scripts call, and each call is printed and kept in Calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) => Invoke(methodName, args);

        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        object Invoke(string methodName, object[] args) =>
            (GetType().GetMethod(methodName) ?? throw new MissingMethodException(GetType().Name, methodName)).Invoke(this, args);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        /// <summary>The only static read is UnityPlayer's currentActivity.</summary>
        public T GetStatic<T>(string fieldName) => (T)(object)HostActivity.Current;
    }

    /// <summary>(host) The app's activity that hosts the player.</summary>
    public class HostActivity : AndroidJavaObject
    {
        public static HostActivity Current = new HostActivity();
        public readonly List<string> Calls = new List<string>();
        public bool LanguageZh = CultureInfo.CurrentUICulture.Name.StartsWith("zh");
        public float SoundValue = 1;

        public string getScreentShotDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ARPlayer", "shots") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            return dir;
        }

        public bool getLanguageZh() => LanguageZh;
        public float getCurrentSoundValue() => SoundValue;
        public void loadNext() => Record("loadNext()");
        public void onBackButtonClick() => Record("onBackButtonClick()");
        public void seekBarGone() => Record("seekBarGone()");
        public void updateProgress(int progress) => Record("updateProgress(" + progress + ")");
        public void screentShotSuccess(string name) => Record("screentShotSuccess(" + name + ")");

        void Record(string call)
        {
            Console.WriteLine("host: " + call);
            Calls.Add(call);
        }
    }
}

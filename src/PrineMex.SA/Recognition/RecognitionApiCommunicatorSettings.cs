/*
 * Supplies client tuning defaults and process-wide API settings. The static constructor fills them
 * once, loading the retry bundle first and then the API URL, each by running a named interpreter
 * entry point over the resource stream.
 */
using PrineMex.Utilities;
using System.IO;

namespace PrineMex.SA.Recognition
{
    /// <summary>
    /// takes care for the proper setup for the RecognitionApiCommunicator
    /// </summary>
    public class RecognitionApiCommunicatorOptions
    {
        /// <summary>
        /// Defaults are a 30-second timeout, a 300-second first retry delay, 20 retries and a
        /// 3600-second interval cap. The setters accept any value without checks.
        /// </summary>
        private int _timeoutInSec = 30;
        public int TimeoutInSec { get => _timeoutInSec; set => _timeoutInSec = value; }

        private int _initialRetryDelayInSec = 300;
        public int InitialRetryDelayInSec { get => _initialRetryDelayInSec; set => _initialRetryDelayInSec = value; }

        private int _maxRetries = 20;
        public int MaxRetries { get => _maxRetries; set => _maxRetries = value; }

        private int _maxIntervalInSec = 3600;
        public int MaxIntervalInSec { get => _maxIntervalInSec; set => _maxIntervalInSec = value; }
    }

    public static partial class RecognitionApiSettings
    {
        private static readonly SettingsBundle _numberOfRetries;
        private static string _recognitionApiUrl;

        static RecognitionApiSettings()
        {
            SetNumberOfRetries(ref _numberOfRetries);
            SetRecognitionApiUrl();
        }

        static void SetRecognitionApiUrl()
        {
            ResourceLoader.GetInterpreter().InvokeEntryPoint(ResourceLoader.GetResourceStream(), "<)61^&5,Pc", (object[])null);
        }

        /// <summary>
        /// Starts as null and returns whatever the string overload of SetRecognitionApiUrl last
        /// stored.
        /// </summary>
        public static string RecognitionApiUrl { get => _recognitionApiUrl; }

        static void SetRecognitionApiUrl(string value)
        {
            _recognitionApiUrl = value;
        }

        /// <summary>
        /// Takes the field by ref because a static readonly field can only be assigned inside the
        /// static constructor, which is the caller here.
        /// </summary>
        static void SetNumberOfRetries(ref SettingsBundle numberOfRetries)
        {
                object[] parameters = new object[]
                {
                    numberOfRetries
                };

                StackInterpreter interpreter = ResourceLoader.GetInterpreter();
                Stream stream = ResourceLoader.GetResourceStream();
                try
                {
                    interpreter.InvokeEntryPoint(stream, "<DQ:_$;3o]", parameters);
                }
                finally
                {
                    // This sits in finally so the bundle held in the array is written back even
                    // when the entry point throws.
                    numberOfRetries = (SettingsBundle)parameters[0];
                }
        }
    }
}

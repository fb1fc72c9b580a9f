/*
 * Two calls on an IAsset: send it to recognition, and overwrite fields from it.
 */
using Ralvorix.Scanning;

namespace PrineMex.Recognition
{
    public interface IScannedAssetRecognitionManager
    {
        void ReplaceFieldsFromRecognition(IAsset myDevice);

        void SendToRecognition(IAsset myDevice);

    }
}

/*
 * Result codes for file operations, which FormMain compares with the integer results the phone
 * reports.
 */
namespace CameraRemotePC
{
    public enum FileResult
    {
        FR_READY = 0,
        FR_SUCCESS = 1,
        FR_NO_FILE = 2,
        FR_FILE_ERROR = 3
    }
}

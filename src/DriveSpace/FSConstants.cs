/*
 * Packs device type, access, function and transfer method into 32-bit file system control codes
 * for volume bitmap, retrieval pointer and file move requests.
 */
namespace Disk_Scrubber.DriveSpace {
  /// <summary>
  /// File system control codes used for volume operations.
  /// </summary>
  internal static class FSConstants {
    private const uint FILE_DEVICE_FILE_SYSTEM = 9;
    private const uint METHOD_NEITHER = 3;
    private const uint METHOD_BUFFERED = 0;
    private const uint FILE_ANY_ACCESS = 0;
    private const uint FILE_SPECIAL_ACCESS = 0;

    public static uint FSCTL_GET_VOLUME_BITMAP = CTL_CODE(FILE_DEVICE_FILE_SYSTEM, 27, METHOD_NEITHER, FILE_ANY_ACCESS);
    public static uint FSCTL_GET_RETRIEVAL_POINTERS = CTL_CODE(FILE_DEVICE_FILE_SYSTEM, 28, METHOD_NEITHER, FILE_ANY_ACCESS);
    public static uint FSCTL_MOVE_FILE = CTL_CODE(FILE_DEVICE_FILE_SYSTEM, 29, METHOD_BUFFERED, FILE_SPECIAL_ACCESS);

    private static uint CTL_CODE(uint DeviceType, uint Function, uint Method, uint Access) {
      // Example: device 9, function 27, method 3, access 0 gives 0x90000 | 0x6C | 3 = 0x9006F.
      return (DeviceType << 16) | (Access << 14) | (Function << 2) | Method;
    }
  }

}

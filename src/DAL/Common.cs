/*
 * Shared data-layer helpers: an empty log payload type, a static holder for the acting user's
 * code, and a writer for uploaded bytes under the recruitment folder.
 */
using DAL.OnlineRecruitment.ApplicationContext;

namespace DAL.OnlineRecruitment;

public interface ILogData
{
    LogData LogData { get; set; }
}

public class LogData
{
}

public static class ConnectionManager
{
    // The signed-in foreigner user's code, set by the caller.
    public static int ActionBy { get; set; }
}

public static class CommonFunction
{
    public static void SaveByteFile(string fileName, byte[] bytes, int code, string folder, string subFolder = "")
    {
        // Example: folder "Certificate", code 15 and no subfolder give
        // Recruitment/Certificate/0000015; a code over seven digits is printed in full.
        var folderPath = Path.Combine(AppConfiguration.RecruitmentFolder, folder, code.ToString("0000000"), subFolder);
        // CreateDirectory does nothing when the folder exists, so repeated saves for one code
        // reuse it, and WriteAllBytes overwrites a file of the same name.
        Directory.CreateDirectory(folderPath);
        File.WriteAllBytes(Path.Combine(folderPath, fileName), bytes);
    }
}

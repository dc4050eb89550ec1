/*
 * Holds process-wide static settings: the display language, the root folder for uploaded files,
 * and the connection string. The connection string is read from RECRUITMENT_DB, with a local
 * PostgreSQL fallback.
 */
using SharedKernel.Global;

namespace DAL.OnlineRecruitment.ApplicationContext;

public static class AppConfiguration
{
    public static Languages CurrentLanguage { get; set; }

    public static string RecruitmentFolder { get; set; } = "Recruitment";

    public static string ConnectionString { get; set; } = Environment.GetEnvironmentVariable("RECRUITMENT_DB")
        ?? "Host=localhost;Database=recruitment;Username=postgres;Password=postgres";
}

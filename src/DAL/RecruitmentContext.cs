/*
 * EF Core context for PostgreSQL through Npgsql, exposing a set for each main entity. It takes its
 * connection string from AppConfiguration when first configured and maps every DateTime to a
 * timestamp without time zone. Lookup and job tables that have no set here still enter the model
 * through the navigation properties that reference them.
 */
using DAL.OnlineRecruitment.Entities;
using Microsoft.EntityFrameworkCore;

namespace DAL.OnlineRecruitment.ApplicationContext;

public class RecruitmentContext : DbContext
{
    public DbSet<ConfigParameter> ConfigParameters { get; set; }
    public DbSet<ForeignerUser> ForeignerUsers { get; set; }
    public DbSet<RecRecruitEmployee> RecruitEmployees { get; set; }
    public DbSet<RecRecruitEmployeeCertificate> RecruitEmployeeCertificates { get; set; }
    public DbSet<RecRecruitEmployeeContact> RecruitEmployeeContacts { get; set; }
    public DbSet<RecRecruitEmployeeEducation> RecruitEmployeeEducations { get; set; }
    public DbSet<RecRecruitEmployeeExperiance> RecruitEmployeeExperiances { get; set; }
    public DbSet<RecRecruitEmployeeReference> RecruitEmployeeReferences { get; set; }
    public DbSet<RecRecruitEmployeeSkill> RecruitEmployeeSkills { get; set; }
    public DbSet<RecRecruitEmployeeTraining> RecruitEmployeeTrainings { get; set; }
    public DbSet<RecRecruitEmployeeUndeclaredPosition> RecruitEmployeeUndeclaredPositions { get; set; }
    public DbSet<RecJobApplyingStage> JobApplyingStages { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // Read when the context is first configured, so AppConfiguration.ConnectionString must be
        // set before a new context is first used.
        optionsBuilder.UseNpgsql(AppConfiguration.ConnectionString);
    }

    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        // Npgsql maps DateTime to timestamp with time zone by default, which accepts only UTC
        // values; this column type lets unspecified-kind dates such as new DateTime(2020, 5, 1) be
        // stored as they are.
        configurationBuilder.Properties<DateTime>().HaveColumnType("timestamp without time zone");
    }
}

/*
 * Tests the application-side services against the database. It covers applying for undeclared
 * positions up to a configured maximum and withdrawing them. It also covers listing interview
 * stages with names in the current language and saving a candidate opinion. Each test creates its
 * own applicants with NewApplicant, inserts rows with Seed and settings with Config, and sets
 * ConnectionManager.ActionBy before saves that apply for a position.
 */
using BLL.OnlineRecruitment.AppService;
using DAL.OnlineRecruitment;
using DAL.OnlineRecruitment.ApplicationContext;
using DAL.OnlineRecruitment.Entities;
using DALTATO.Exceptions;
using Models.OnlineRecruitment;
using Models.OnlineRecruitment.Resource;
using SharedKernel.Global;
using SharedKernel.Global.Entities;

namespace Tests;

public class ApplicationTests : TestBase
{
    /// <summary>
    /// Links job and stage by navigation rather than by code, so their keys need not exist before
    /// they are saved.
    /// </summary>
    private static RecJobApplyingStage Stage(RecruitJob job, int foreignerUserCode, PersonalInterviewStage stage) => new()
    {
        RecruitJobCodeNavigation = job, ForeignerUserCode = foreignerUserCode, PersonalInterviewStageCodeNavigation = stage,
    };

    /// <summary>
    /// Each call creates a new Position, so every job in one test needs a distinct position code.
    /// </summary>
    private static RecruitJob Job(string positionCode) => new()
    {
        PositionCodeNavigation = new Position { PositionCode = positionCode, Name = "HR officer", Arabic_Name = "موظف موارد بشرية" },
    };

    /// <summary>
    /// Leaves the row key null, so saving it adds a new undeclared position.
    /// </summary>
    private static RecruitEmployeeUndeclaredPositionDto Position(RecRecruitEmployee employee, string positionCode) => new()
    {
        RecruitEmployeeCode = employee.RecruitEmployeeCode, PositionCode = positionCode,
    };

    [Fact]
    public void UndeclaredPosition_ApplyReadWithdraw()
    {
        // A maximum of 3 leaves room for this one application.
        Config(("ResMaximumNumberOfJobsAllowedToApplyFor", "3"));
        var employee = NewApplicant();
        ConnectionManager.ActionBy = employee.ForeignerUserCode;

        Assert.Equal(1, Service<RecruitEmployeeUndeclaredPositionAppService>().Save(Position(employee, "ACC")));

        var code = Db().RecruitEmployeeUndeclaredPositions.Single(p => p.RecruitEmployeeCode == employee.RecruitEmployeeCode).RecruitEmployeeUndeclaredPositionCode;
        Assert.Equal("ACC", Service<RecruitEmployeeUndeclaredPositionAppService>().GetById(code).PositionCode);
        Assert.Equal(1, Service<RecruitEmployeeUndeclaredPositionAppService>().Delete("ACC", employee.RecruitEmployeeCode));
        // After the delete, the read gives null rather than throwing.
        Assert.Null(Service<RecruitEmployeeUndeclaredPositionAppService>().GetById(code));
    }

    [Fact]
    public void Apply_RefusedAtMaximum_CountingBothKindsOfApplicationsOfThatUserOnly_EditStillAllowed()
    {
        // Maximum 2: the employee already has one undeclared position plus one job, since its two
        // stage rows share the job and count once, for a total of 2; the other applicant has only
        // one position.
        Config(("ResMaximumNumberOfJobsAllowedToApplyFor", "2"));
        var employee = NewApplicant();
        var other = NewApplicant();
        var job = Job("MAX");
        var stage = new PersonalInterviewStage { Name = "Written test" };
        Seed(Stage(job, employee.ForeignerUserCode, stage), Stage(job, employee.ForeignerUserCode, new PersonalInterviewStage()),
            new RecRecruitEmployeeUndeclaredPosition { RecruitEmployeeCode = employee.RecruitEmployeeCode, PositionCode = "A" },
            new RecRecruitEmployeeUndeclaredPosition { RecruitEmployeeCode = other.RecruitEmployeeCode, PositionCode = "A" });

        ConnectionManager.ActionBy = other.ForeignerUserCode;
        // Counting is per user: the other applicant's total is 1, below 2, so its second position
        // is accepted.
        Assert.Equal(1, Service<RecruitEmployeeUndeclaredPositionAppService>().Save(Position(other, "B")));
        ConnectionManager.ActionBy = employee.ForeignerUserCode;
        // The employee's total of 2 equals the maximum, so a new application is refused.
        var error = Assert.Throws<CustomException>(() => Service<RecruitEmployeeUndeclaredPositionAppService>().Save(Position(employee, "B")));

        // The message is the resource text formatted with the maximum.
        Assert.Equal(string.Format(RecruitmentRes.YouCannotApplyForMoreThanJobsMsg, 2), error.Message);
        var applied = Db().RecruitEmployeeUndeclaredPositions.Single(p => p.RecruitEmployeeCode == employee.RecruitEmployeeCode);
        var edit = Position(employee, "C");
        // Setting the existing key makes this an edit, which is expected to pass even at the
        // maximum.
        edit.RecruitEmployeeUndeclaredPositionCode = applied.RecruitEmployeeUndeclaredPositionCode;
        Assert.Equal(1, Service<RecruitEmployeeUndeclaredPositionAppService>().Save(edit));
    }

    [Fact]
    public void Withdraw_OnlyWhatIsNotYetAppliedFor()
    {
        var employee = NewApplicant();
        // Seeded as already applied for a job, which is expected to block the withdrawal.
        Seed(new RecRecruitEmployeeUndeclaredPosition { RecruitEmployeeCode = employee.RecruitEmployeeCode, PositionCode = "A", IsAppliedForJob = true });

        var error = Assert.Throws<CustomException>(() => Service<RecruitEmployeeUndeclaredPositionAppService>().Delete("A", employee.RecruitEmployeeCode));

        Assert.Equal(RecruitmentRes.DeleteFailed, error.Message);
        // The refused delete must leave the row in place.
        Assert.Single(Db().RecruitEmployeeUndeclaredPositions, p => p.RecruitEmployeeCode == employee.RecruitEmployeeCode);
    }

    [Fact]
    public void InterviewStages_ListReadSaveOpinion_NamesByLanguage()
    {
        var employee = NewApplicant();
        var job = Job("HR");
        // NeedCandidateOpinion set on the stage is expected to reach the listed DTO.
        var stage = new PersonalInterviewStage { Name = "Technical", Arabic_Name = "فني", NeedCandidateOpinion = true };
        var applying = Stage(job, employee.ForeignerUserCode, stage);
        applying.SendInvetation = true;
        applying.TestResult = "85";
        // The other applicant on the same job and the same applicant on another job must both be
        // filtered out, leaving exactly one listed row.
        Seed(applying, Stage(job, NewApplicant().ForeignerUserCode, stage), Stage(Job("HR2"), employee.ForeignerUserCode, stage));

        var listed = Assert.Single(Service<RecruitInterviewStagesAppService>().GetJobApplyingStages(job.RecruitJobCode, employee.ForeignerUserCode));
        Assert.Equal(("Technical", "Omar Nabil", "HR officer", true, "85", true),
            (listed.PersonalInterviewStageName, listed.CandidateNmae, listed.RecruitJobName, listed.SendInvetation, listed.TestResult, listed.NeedCandidateOpinion));
        // The language is global static state, so the same query now returns the Arabic names.
        AppConfiguration.CurrentLanguage = Languages.arabic;
        listed = Service<RecruitInterviewStagesAppService>().GetJobApplyingStages(job.RecruitJobCode, employee.ForeignerUserCode)[0];
        Assert.Equal(("فني", "عمر نبيل", "موظف موارد بشرية"), (listed.PersonalInterviewStageName, listed.CandidateNmae, listed.RecruitJobName));

        // applying.JobApplyingStageCode was filled in when the row was seeded.
        Assert.Equal(1, Service<RecruitInterviewStagesAppService>().SaveJobApplyingStage(applying.JobApplyingStageCode, "Ready for Sunday"));

        Assert.Equal("Ready for Sunday", Service<RecruitInterviewStagesAppService>().GetJobApplyingStage(applying.JobApplyingStageCode).CandidateOpinion);
    }
}

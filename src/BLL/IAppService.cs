/*
 * Declares the service contracts for the recruitment features: the application count, personal
 * data, undeclared positions and interview stages. It also declares one contract per CV section,
 * each with a list by employee code, a read by key, a save and a delete.
 */
using Models.OnlineRecruitment;

namespace BLL.OnlineRecruitment.IAppService;

public interface ICommonAppService
{
    int GetTotalApplicationsByForeigner(int foreignerUserCode);
}

public interface IRecruitEmployeeAppService
{
    /// <summary>
    /// Looked up by the foreigner user's code, not by the recruit-employee key.
    /// </summary>
    RecruitEmployeeDto GetRecruitEmployeeByForeignerUser(int foreignerUserCode);
    /// <summary>
    /// The example program treats the returned int as the applicant's code and builds the CV folder
    /// path from it.
    /// </summary>
    int SavePersonalData(RecruitEmployeeDto model);
}

public interface IRecruitEmployeeCertificateAppService
{
    List<RecruitEmployeeCertificateDto> GetAll(int employeeCode);
    RecruitEmployeeCertificateDto GetById(int id);
    int Save(RecruitEmployeeCertificateDto model);
    int Delete(int id);
}

public interface IRecruitEmployeeContactAppService
{
    List<RecruitEmployeeContactDto> GetAll(int employeeCode);
    RecruitEmployeeContactDto GetById(int id);
    /// <summary>
    /// Unlike the other section saves, it returns an OperationResult; the tests compare its Message
    /// with the notice shown when an earlier default contact is cleared.
    /// </summary>
    OperationResult Save(RecruitEmployeeContactDto entityModel);
    int Delete(int id);
}

public interface IRecruitEmployeeEducationAppService
{
    List<RecruitEmployeeEducationDto> GetAll(int employeeCode);
    RecruitEmployeeEducationDto GetById(int id);
    int Save(RecruitEmployeeEducationDto model);
    int Delete(int id);
}

public interface IRecruitEmployeeExperianceAppService
{
    List<RecruitEmployeeExperianceDto> GetAll(int employeeCode);
    RecruitEmployeeExperianceDto GetById(int id);
    int Save(RecruitEmployeeExperianceDto model);
    int Delete(int id);
    /// <summary>
    /// Finds the experience tied to one recruit job for one employee; the tests expect null when no
    /// entry matches.
    /// </summary>
    RecruitEmployeeExperianceDto GetEmployeeExperianceByRecruitJobCode(int recruitJobCode, int recruitEmployeeCode);
}

public interface IRecruitEmployeeReferenceAppService
{
    List<RecruitEmployeeReferenceDto> GetAll(int employeeCode);
    RecruitEmployeeReferenceDto GetById(int id);
    int Save(RecruitEmployeeReferenceDto model);
    int Delete(int id);
}

public interface IRecruitEmployeeSkillAppService
{
    List<RecruitEmployeeSkillDto> GetAll(int employeeCode);
    RecruitEmployeeSkillDto GetById(int id);
    int Save(RecruitEmployeeSkillDto model);
    int Delete(int id);
}

public interface IRecruitEmployeeTrainingAppService
{
    List<RecruitEmployeeTrainingDto> GetAll(int employeeCode);
    RecruitEmployeeTrainingDto GetById(int id);
    int Save(RecruitEmployeeTrainingDto model);
    int Delete(int id);
}

public interface IRecruitEmployeeUndeclaredPositionAppService
{
    RecruitEmployeeUndeclaredPositionDto GetById(int id);
    int Save(RecruitEmployeeUndeclaredPositionDto model);
    /// <summary>
    /// Deletes by position code and employee code rather than by the row key.
    /// </summary>
    int Delete(string positionCode, int recruitEmployeeCode);
}

public interface IRecruitInterviewStagesAppService
{
    /// <summary>
    /// Lists the stage rows of one job for one foreigner user.
    /// </summary>
    List<JobApplyingStagesDto> GetJobApplyingStages(int recruitJobCode, int foreignerUserCode);
    JobApplyingStagesDto GetJobApplyingStage(int id);
    /// <summary>
    /// Writes only the candidate's opinion text onto an existing stage row chosen by its code.
    /// </summary>
    int SaveJobApplyingStage(int JobApplyingStageCode, string CandidateOpinion);
}

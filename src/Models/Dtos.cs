/*
 * Transfer objects passed between the services and their callers. Most CV-section DTOs carry a
 * nullable key, which the tests leave null to add a row and set to edit one. They also carry
 * display-name fields the entities lack. Several carry uploaded file bytes next to the stored file
 * path.
 */
namespace Models.OnlineRecruitment;

/// <summary>
/// The contact save returns this; the tests expect an empty Message on a plain save and a
/// default-change notice when an earlier default was cleared.
/// </summary>
public class OperationResult
{
    public bool Success { get; set; }
    public string Message { get; set; }
}

/// <summary>
/// Joins RecRecruitEmployee's columns with ForeignerUser's name, contact and photo fields, plus
/// file bytes that have no column.
/// </summary>
public class RecruitEmployeeDto
{
    public int RecruitEmployeeCode { get; set; }
    public int ForeignerUserCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Email { get; set; }
    public string PhoneNumber { get; set; }
    public byte[] PersonalPhoto { get; set; }
    public string IdentityNumber { get; set; }
    public int? GenderCode { get; set; }
    public int MaritalCode { get; set; }
    public int? MilitaryCode { get; set; }
    public DateTime? BirthDate { get; set; }
    public string CVFilePath { get; set; }
    /// <summary>
    /// CvFile and IdentityCardFile carry the uploaded bytes; CVFilePath and IdentityCardPath give
    /// their file names.
    /// </summary>
    public byte[] CvFile { get; set; }
    public string IdentityCardPath { get; set; }
    public byte[] IdentityCardFile { get; set; }
    public List<RecruitEmployeeFileDto> RecruitEmployeeFiles { get; set; }
}

/// <summary>
/// Only the file name, filled from RecruitEmployeeFile.
/// </summary>
public class RecruitEmployeeFileDto
{
    public string FileName { get; set; }
}

public class RecruitEmployeeCertificateDto
{
    /// <summary>
    /// Null to add; the certificate and training tests read it after Save, so the save writes the
    /// new key into the object passed in.
    /// </summary>
    public int? RecruitEmployeeCertificateCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public string CertificateName { get; set; }
    public bool TillNow { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public string CertificateFilePath { get; set; }
    /// <summary>
    /// The bytes to write to disk; the entity keeps only CertificateFilePath.
    /// </summary>
    public byte[] File { get; set; }
}

public class RecruitEmployeeContactDto
{
    public int? RecruitEmployeeContactCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public int ContactTypeCode { get; set; }
    /// <summary>
    /// The tests expect the lookup's English or Arabic name here, following
    /// AppConfiguration.CurrentLanguage.
    /// </summary>
    public string ContactTypeName { get; set; }
    public string ContactValue { get; set; }
    public bool IsDefault { get; set; }
}

public class RecruitEmployeeEducationDto
{
    public int? RecruitEmployeeEducationCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public string FacultyName { get; set; }
    public int EducationStatusCode { get; set; }
    /// <summary>
    /// Like ContactTypeName, each ...Name field below is expected in the current language.
    /// </summary>
    public string EducationStatusName { get; set; }
    public int CountryCode { get; set; }
    public string CountryName { get; set; }
    public int? GradeCode { get; set; }
    public string GradeName { get; set; }
    public DateTime? GraduationDate { get; set; }
    public string Description { get; set; }
    public bool TillNow { get; set; }
    public string CertificateFilePath { get; set; }
    public byte[] File { get; set; }
}

public class RecruitEmployeeExperianceDto
{
    public int? RecruitEmployeeExperianceCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public int? RecruitJobCode { get; set; }
    public string PositionCode { get; set; }
    public string PositionName { get; set; }
    public int? CompanyDomainCode { get; set; }
    public string CompanyDomainName { get; set; }
    public int? CompanySizeCode { get; set; }
    /// <summary>
    /// Text, not a code: the tests expect " From 10 To 50", or its Arabic form, built from
    /// CompanySize's range.
    /// </summary>
    public string CompanySize { get; set; }
    public string CompanyName { get; set; }
    public string JobDescription { get; set; }
    public bool TillNow { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public string Area { get; set; }
    public decimal? PreviousSalary { get; set; }
}

public class RecruitEmployeeReferenceDto
{
    public int? RecruitEmployeeReferenceCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public string ReferenceName { get; set; }
    public string PhoneNumber { get; set; }
    public string JobDescription { get; set; }
    public string Email { get; set; }
}

public class RecruitEmployeeSkillDto
{
    public int? RecruitEmployeeSkillCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public int SkillLevelCode { get; set; }
    public string SkillLevelName { get; set; }
    public string SkillName { get; set; }
}

public class RecruitEmployeeTrainingDto
{
    public int? RecruitEmployeeTrainingCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public string TrainingCompanyName { get; set; }
    public string TrainingAddress { get; set; }
    public int? TrainingHours { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public string CertificateFilePath { get; set; }
    public byte[] File { get; set; }
}

public class RecruitEmployeeUndeclaredPositionDto
{
    public int? RecruitEmployeeUndeclaredPositionCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public string PositionCode { get; set; }
    public bool IsAppliedForJob { get; set; }
}

/// <summary>
/// A view of one job-applying stage with stage, candidate and job names added; only
/// CandidateOpinion is written back, through SaveJobApplyingStage.
/// </summary>
public class JobApplyingStagesDto
{
    public int JobApplyingStageCode { get; set; }
    public int PersonalInterviewStageCode { get; set; }
    public string PersonalInterviewStageName { get; set; }
    public bool SendInvetation { get; set; }
    public string TestResult { get; set; }
    public bool NeedCandidateOpinion { get; set; }
    public string CandidateOpinion { get; set; }
    /// <summary>
    /// The tests expect the applicant's name here in the current language.
    /// </summary>
    public string CandidateNmae { get; set; }
    public string RecruitJobName { get; set; }
}

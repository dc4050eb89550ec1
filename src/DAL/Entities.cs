/*
 * EF Core entity classes for the recruitment schema. They cover a key/value config table,
 * foreigner users, the recruit-employee record with its CV sections, and jobs with their
 * interview-stage rows. Lookup tables inherit English and Arabic names from Lookup. Each
 * CV-section row points to its employee through a plain RecruitEmployeeCode column. Each
 * navigation named ...CodeNavigation is tied to its foreign-key column with ForeignKey.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SharedKernel.Global.Entities;

namespace DAL.OnlineRecruitment.Entities;

/// <summary>
/// Values are stored as strings keyed by name; readers such as ConfigParameters.GetBoolConfig
/// convert them.
/// </summary>
public class ConfigParameter
{
    [Key]
    public string ConfigParameterId { get; set; }
    public string Value { get; set; }
}

/// <summary>
/// The applicant's account; name, Arabic name, email, phone and photo are held here and not on
/// RecRecruitEmployee.
/// </summary>
public class ForeignerUser
{
    [Key]
    public int ForeignerUserCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
    public string Email { get; set; }
    public string PhoneNumber { get; set; }
    public byte[] PersonalPhoto { get; set; }
}

/// <summary>
/// One applicant's personal record, linked to its account by ForeignerUserCode.
/// </summary>
public class RecRecruitEmployee
{
    [Key]
    public int RecruitEmployeeCode { get; set; }
    public int ForeignerUserCode { get; set; }
    public string IdentityNumber { get; set; }
    public int? GenderCode { get; set; }
    /// <summary>
    /// Non-nullable, so every record needs a marital code, while gender and military codes may be
    /// missing.
    /// </summary>
    public int MaritalCode { get; set; }
    public int? MilitaryCode { get; set; }
    public DateTime? BirthDate { get; set; }
    public string CVFilePath { get; set; }
    /// <summary>
    /// On a collection, ForeignKey names the column on the dependent side, so
    /// RecruitEmployeeFile.RecruitEmployeeCode links each file row back to this record.
    /// </summary>
    [ForeignKey(nameof(RecruitEmployeeFile.RecruitEmployeeCode))]
    public List<RecruitEmployeeFile> RecruitEmployeeFiles { get; set; }
}

public class RecruitEmployeeFile
{
    [Key]
    public int RecruitEmployeeFileCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public int FileTypeCode { get; set; }
    public string FileName { get; set; }
}

public class RecRecruitEmployeeCertificate
{
    [Key]
    public int RecruitEmployeeCertificateCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public string CertificateName { get; set; }
    public bool TillNow { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    /// <summary>
    /// Holds only a name string; the certificate tests save "uploads/pmp.pdf" and read back
    /// "pmp.pdf", with the bytes written to disk instead of this table.
    /// </summary>
    public string CertificateFilePath { get; set; }
}

public class RecRecruitEmployeeContact
{
    [Key]
    public int RecruitEmployeeContactCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public int ContactTypeCode { get; set; }
    public string ContactValue { get; set; }
    /// <summary>
    /// The contact tests expect saving a new default contact to clear this flag on the employee's
    /// earlier default.
    /// </summary>
    public bool IsDefault { get; set; }
    [ForeignKey(nameof(ContactTypeCode))]
    public ContactType ContactTypeCodeNavigation { get; set; }
}

public class RecRecruitEmployeeEducation
{
    [Key]
    public int RecruitEmployeeEducationCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public string FacultyName { get; set; }
    public int EducationStatusCode { get; set; }
    public int CountryCode { get; set; }
    /// <summary>
    /// Nullable, so the grade link is optional, while status and country must point to existing
    /// rows.
    /// </summary>
    public int? GradeCode { get; set; }
    public DateTime? GraduationDate { get; set; }
    public string Description { get; set; }
    public bool TillNow { get; set; }
    public string CertificateFilePath { get; set; }
    [ForeignKey(nameof(EducationStatusCode))]
    public EducationStatus EducationStatusCodeNavigation { get; set; }
    [ForeignKey(nameof(CountryCode))]
    public Country CountryCodeNavigation { get; set; }
    [ForeignKey(nameof(GradeCode))]
    public Grade GradeCodeNavigation { get; set; }
}

public class RecRecruitEmployeeExperiance
{
    [Key]
    public int RecruitEmployeeExperianceCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    /// <summary>
    /// Nullable: an experience entry may be tied to a recruit job, and
    /// GetEmployeeExperianceByRecruitJobCode searches by it.
    /// </summary>
    public int? RecruitJobCode { get; set; }
    /// <summary>
    /// A string key, matching Position's string PositionCode.
    /// </summary>
    public string PositionCode { get; set; }
    public int? CompanyDomainCode { get; set; }
    public int? CompanySizeCode { get; set; }
    public string CompanyName { get; set; }
    public string JobDescription { get; set; }
    public bool TillNow { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public string Area { get; set; }
    public decimal? PreviousSalary { get; set; }
    [ForeignKey(nameof(PositionCode))]
    public Position PositionCodeNavigation { get; set; }
    [ForeignKey(nameof(CompanyDomainCode))]
    public CompanyDomain CompanyDomainCodeNavigation { get; set; }
    [ForeignKey(nameof(CompanySizeCode))]
    public CompanySize CompanySizeCodeNavigation { get; set; }
}

public class RecRecruitEmployeeReference
{
    [Key]
    public int RecruitEmployeeReferenceCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public string ReferenceName { get; set; }
    public string PhoneNumber { get; set; }
    public string JobDescription { get; set; }
    public string Email { get; set; }
}

public class RecRecruitEmployeeSkill
{
    [Key]
    public int RecruitEmployeeSkillCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public int SkillLevelCode { get; set; }
    public string SkillName { get; set; }
    [ForeignKey(nameof(SkillLevelCode))]
    public SkillLevel SkillLevelCodeNavigation { get; set; }
}

public class RecRecruitEmployeeTraining
{
    [Key]
    public int RecruitEmployeeTrainingCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public string TrainingCompanyName { get; set; }
    public string TrainingAddress { get; set; }
    public int? TrainingHours { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public string CertificateFilePath { get; set; }
}

public class RecRecruitEmployeeUndeclaredPosition
{
    [Key]
    public int RecruitEmployeeUndeclaredPositionCode { get; set; }
    public int RecruitEmployeeCode { get; set; }
    public string PositionCode { get; set; }
    /// <summary>
    /// The tests expect a withdrawal to be refused once this is true.
    /// </summary>
    public bool IsAppliedForJob { get; set; }
}

/// <summary>
/// A job opening whose displayed name comes from its Position lookup.
/// </summary>
public class RecruitJob
{
    [Key]
    public int RecruitJobCode { get; set; }
    public string PositionCode { get; set; }
    [ForeignKey(nameof(PositionCode))]
    public Position PositionCodeNavigation { get; set; }
}

/// <summary>
/// One row per job, user and interview stage, so a user in several stages of one job has several
/// rows.
/// </summary>
public class RecJobApplyingStage
{
    [Key]
    public int JobApplyingStageCode { get; set; }
    public int RecruitJobCode { get; set; }
    public int ForeignerUserCode { get; set; }
    public int PersonalInterviewStageCode { get; set; }
    public bool SendInvetation { get; set; }
    public string TestResult { get; set; }
    public string CandidateOpinion { get; set; }
    [ForeignKey(nameof(RecruitJobCode))]
    public RecruitJob RecruitJobCodeNavigation { get; set; }
    [ForeignKey(nameof(ForeignerUserCode))]
    public ForeignerUser ForeignerUserCodeNavigation { get; set; }
    [ForeignKey(nameof(PersonalInterviewStageCode))]
    public PersonalInterviewStage PersonalInterviewStageCodeNavigation { get; set; }
}

/// <summary>
/// These int-keyed lookups get database-generated keys, which the tests read back after seeding;
/// Position uses a string key given by the caller.
/// </summary>
public class ContactType : Lookup
{
    [Key]
    public int ContactTypeCode { get; set; }
}

public class EducationStatus : Lookup
{
    [Key]
    public int EducationStatusCode { get; set; }
}

public class Grade : Lookup
{
    [Key]
    public int GradeCode { get; set; }
}

public class CompanyDomain : Lookup
{
    [Key]
    public int CompanyDomainCode { get; set; }
}

/// <summary>
/// Not a Lookup: it has no names, only a range, which the experience tests expect as text such as "
/// From 10 To 50".
/// </summary>
public class CompanySize
{
    [Key]
    public int CompanySizeCode { get; set; }
    public int FromSize { get; set; }
    public int ToSize { get; set; }
}

public class SkillLevel : Lookup
{
    [Key]
    public int SkillLevelCode { get; set; }
}

/// <summary>
/// The interview tests expect this flag to reach JobApplyingStagesDto.NeedCandidateOpinion.
/// </summary>
public class PersonalInterviewStage : Lookup
{
    [Key]
    public int PersonalInterviewStageCode { get; set; }
    public bool NeedCandidateOpinion { get; set; }
}

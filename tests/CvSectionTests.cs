/*
 * Runs each CV-section service through a full round of save, list, read and delete against the
 * database. It checks that uploaded certificate files are written under the recruitment folder and
 * removed with their row. It checks that lookup names follow AppConfiguration.CurrentLanguage and
 * that a new default contact clears the old one. It also checks that experience domain and size
 * become required when config parameters display them.
 */
using BLL.OnlineRecruitment.AppService;
using DAL.OnlineRecruitment.ApplicationContext;
using DAL.OnlineRecruitment.Entities;
using DALTATO.Exceptions;
using Models.OnlineRecruitment;
using Models.OnlineRecruitment.Resource;
using SharedKernel.Global;
using SharedKernel.Global.Entities;

namespace Tests;

public class CvSectionTests : TestBase
{
    [Fact]
    public void Certificate_SaveListReadDelete_WritesAndRemovesItsFile()
    {
        var employee = NewApplicant();
        // Only the file name of CertificateFilePath is expected to be kept: "uploads/pmp.pdf" is
        // listed back as "pmp.pdf" and stored under that name.
        var model = new RecruitEmployeeCertificateDto
        {
            RecruitEmployeeCode = employee.RecruitEmployeeCode, CertificateName = "PMP", FromDate = new DateTime(2020, 5, 1),
            CertificateFilePath = "uploads/pmp.pdf", File = [7],
        };

        Assert.Equal(1, Service<RecruitEmployeeCertificateAppService>().Save(model));

        // The save writes the new key back into the model, and the file folder is named after that
        // code.
        var code = model.RecruitEmployeeCertificateCode.Value;
        // The expected file lies in the Certificate folder for this row's code, named after the
        // stripped file name.
        var path = FilePath("Certificate", code, "pmp.pdf");
        Assert.Equal([7], File.ReadAllBytes(path));
        var listed = Assert.Single(Service<RecruitEmployeeCertificateAppService>().GetAll(employee.RecruitEmployeeCode));
        Assert.Equal(("PMP", "pmp.pdf", new DateTime(2020, 5, 1)), (listed.CertificateName, listed.CertificateFilePath, listed.FromDate));
        Assert.Equal("PMP", Service<RecruitEmployeeCertificateAppService>().GetById(code).CertificateName);
        // Deleting the row is expected to delete its file as well, which the last assertion
        // checks.
        Assert.Equal(1, Service<RecruitEmployeeCertificateAppService>().Delete(code));
        Assert.Empty(Service<RecruitEmployeeCertificateAppService>().GetAll(employee.RecruitEmployeeCode));
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void Education_SaveListReadDelete_NamesByLanguageAndFile()
    {
        var employee = NewApplicant();
        var status = new EducationStatus { Name = "Graduated", Arabic_Name = "متخرج" };
        var country = new Country { Name = "Egypt", Arabic_Name = "مصر" };
        var grade = new Grade { Name = "Very good", Arabic_Name = "جيد جدا" };
        // Seeding fills the generated lookup keys that the DTO below refers to.
        Seed(status, country, grade);

        // The return value is not checked, and the DTO is created inline, so the key is taken from
        // the listing below.
        Service<RecruitEmployeeEducationAppService>().Save(new RecruitEmployeeEducationDto
        {
            RecruitEmployeeCode = employee.RecruitEmployeeCode, FacultyName = "Engineering", EducationStatusCode = status.EducationStatusCode,
            CountryCode = country.CountryCode, GradeCode = grade.GradeCode, CertificateFilePath = "degree.pdf", File = [8],
        });

        var listed = Assert.Single(Service<RecruitEmployeeEducationAppService>().GetAll(employee.RecruitEmployeeCode));
        var code = listed.RecruitEmployeeEducationCode.Value;
        var path = FilePath("Education", code, "degree.pdf");
        // Names come from the seeded lookups, in English by default.
        Assert.Equal(("Graduated", "Egypt", "Very good"), (listed.EducationStatusName, listed.CountryName, listed.GradeName));
        Assert.Equal([8], File.ReadAllBytes(path));
        // After the static language switch, the next listing returns the Arabic names.
        AppConfiguration.CurrentLanguage = Languages.arabic;
        listed = Service<RecruitEmployeeEducationAppService>().GetAll(employee.RecruitEmployeeCode)[0];
        Assert.Equal(("متخرج", "مصر", "جيد جدا"), (listed.EducationStatusName, listed.CountryName, listed.GradeName));
        Assert.Equal("Engineering", Service<RecruitEmployeeEducationAppService>().GetById(code).FacultyName);
        Assert.Equal(1, Service<RecruitEmployeeEducationAppService>().Delete(code));
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void Training_SaveListReadDelete_WritesAndRemovesItsFile()
    {
        var employee = NewApplicant();
        var model = new RecruitEmployeeTrainingDto
        {
            RecruitEmployeeCode = employee.RecruitEmployeeCode, TrainingCompanyName = "ITI", TrainingHours = 40,
            CertificateFilePath = "iti.pdf", File = [9],
        };

        Assert.Equal(1, Service<RecruitEmployeeTrainingAppService>().Save(model));

        var code = model.RecruitEmployeeTrainingCode.Value;
        var path = FilePath("Training", code, "iti.pdf");
        Assert.Equal([9], File.ReadAllBytes(path));
        // Projected to a name-and-hours pair, so Single checks both that one row exists and its
        // values.
        Assert.Equal(("ITI", 40), Service<RecruitEmployeeTrainingAppService>().GetAll(employee.RecruitEmployeeCode).Select(t => (t.TrainingCompanyName, t.TrainingHours.Value)).Single());
        Assert.Equal("iti.pdf", Service<RecruitEmployeeTrainingAppService>().GetById(code).CertificateFilePath);
        Assert.Equal(1, Service<RecruitEmployeeTrainingAppService>().Delete(code));
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void Contact_NewDefaultTurnsOldDefaultOff_WithItsMessage()
    {
        var employee = NewApplicant();
        var type = new ContactType { Name = "Mobile", Arabic_Name = "جوال" };
        Seed(type);
        // Every contact built here is marked default, so each save competes for the default flag.
        RecruitEmployeeContactDto Contact(string value) => new()
        {
            RecruitEmployeeCode = employee.RecruitEmployeeCode, ContactTypeCode = type.ContactTypeCode, ContactValue = value, IsDefault = true,
        };
        var first = Contact("0100");

        // The first default saves with an empty message, since no earlier default exists.
        Assert.Equal("", Service<RecruitEmployeeContactAppService>().Save(first).Message);
        // The second default clears the first and reports it with the
        // SaveSuccessWithIsDefaultChange message.
        Assert.Equal(RecruitmentRes.SaveSuccessWithIsDefaultChange, Service<RecruitEmployeeContactAppService>().Save(Contact("0111")).Message);

        // Ordered by value so the comparison does not depend on the order GetAll returns; "0100"
        // sorts before "0111".
        var listed = Service<RecruitEmployeeContactAppService>().GetAll(employee.RecruitEmployeeCode).OrderBy(c => c.ContactValue);
        // Only the newer contact stays default, and both show the English type name.
        Assert.Equal([("0100", false, "Mobile"), ("0111", true, "Mobile")], listed.Select(c => (c.ContactValue, c.IsDefault, c.ContactTypeName)));
        AppConfiguration.CurrentLanguage = Languages.arabic;
        // Both contacts share one type, so whichever comes first carries its Arabic name.
        Assert.Equal("جوال", Service<RecruitEmployeeContactAppService>().GetAll(employee.RecruitEmployeeCode)[0].ContactTypeName);
        // first.RecruitEmployeeContactCode was filled in by its save.
        var code = first.RecruitEmployeeContactCode.Value;
        Assert.Equal("0100", Service<RecruitEmployeeContactAppService>().GetById(code).ContactValue);
        Assert.Equal(1, Service<RecruitEmployeeContactAppService>().Delete(code));
        // One contact remains after deleting the first.
        Assert.Single(Service<RecruitEmployeeContactAppService>().GetAll(employee.RecruitEmployeeCode));
    }

    [Fact]
    public void Experiance_SaveListReadByJobDelete_NamesAndCompanySizeByLanguage()
    {
        // No display flags are set, unlike the next test where setting them makes domain and size
        // required.
        Config();
        var employee = NewApplicant();
        var position = new Position { PositionCode = "DEV", Name = "Developer", Arabic_Name = "مطور" };
        var domain = new CompanyDomain { Name = "Software", Arabic_Name = "برمجيات" };
        // CompanySize has only a range, which the listing is expected to show as text.
        var size = new CompanySize { FromSize = 10, ToSize = 50 };
        Seed(position, domain, size);

        Assert.Equal(1, Service<RecruitEmployeeExperianceAppService>().Save(new RecruitEmployeeExperianceDto
        {
            RecruitEmployeeCode = employee.RecruitEmployeeCode, RecruitJobCode = 77, PositionCode = "DEV", CompanyName = "Acme",
            CompanyDomainCode = domain.CompanyDomainCode, CompanySizeCode = size.CompanySizeCode, PreviousSalary = 1500m,
        }));

        var listed = Assert.Single(Service<RecruitEmployeeExperianceAppService>().GetAll(employee.RecruitEmployeeCode));
        // The expected size text starts with a space.
        Assert.Equal(("Developer", "Software", " From 10 To 50"), (listed.PositionName, listed.CompanyDomainName, listed.CompanySize));
        AppConfiguration.CurrentLanguage = Languages.arabic;
        listed = Service<RecruitEmployeeExperianceAppService>().GetAll(employee.RecruitEmployeeCode)[0];
        Assert.Equal(("مطور", "برمجيات", " من 10 الى 50"), (listed.PositionName, listed.CompanyDomainName, listed.CompanySize));
        var code = listed.RecruitEmployeeExperianceCode.Value;
        Assert.Equal("Acme", Service<RecruitEmployeeExperianceAppService>().GetById(code).CompanyName);
        Assert.Equal(code, Service<RecruitEmployeeExperianceAppService>().GetEmployeeExperianceByRecruitJobCode(77, employee.RecruitEmployeeCode).RecruitEmployeeExperianceCode);
        Assert.Null(Service<RecruitEmployeeExperianceAppService>().GetEmployeeExperianceByRecruitJobCode(78, employee.RecruitEmployeeCode));
        Assert.Equal(1, Service<RecruitEmployeeExperianceAppService>().Delete(code));
    }

    [Fact]
    public void Experiance_CompanyDomainAndSizeRequiredWhenConfigShowsThem()
    {
        // With both flags on, the save is expected to check domain first, then size, so each
        // missing field is reported in turn.
        Config(("Rec_DisplayCompanyDomain", "true"), ("Rec_DisplayCompanySize", "true"));
        var model = new RecruitEmployeeExperianceDto { RecruitEmployeeCode = NewApplicant().RecruitEmployeeCode, CompanyName = "Acme" };

        Assert.Equal(RecruitmentRes.CompanyDomainRequired, Assert.Throws<CustomException>(() => Service<RecruitEmployeeExperianceAppService>().Save(model)).Message);
        var domain = new CompanyDomain { Name = "Software" };
        Seed(domain);
        // With a real domain set, the same model now fails on the missing size.
        model.CompanyDomainCode = domain.CompanyDomainCode;
        Assert.Equal(RecruitmentRes.CompanySizeRequired, Assert.Throws<CustomException>(() => Service<RecruitEmployeeExperianceAppService>().Save(model)).Message);
    }

    [Fact]
    public void Reference_AddEditListReadDelete()
    {
        var employee = NewApplicant();
        var model = new RecruitEmployeeReferenceDto { RecruitEmployeeCode = employee.RecruitEmployeeCode, ReferenceName = "Dr. Hany", Email = "hany@example.com" };
        // Added with a null key; the key is then read from the listing.
        Service<RecruitEmployeeReferenceAppService>().Save(model);
        var code = Service<RecruitEmployeeReferenceAppService>().GetAll(employee.RecruitEmployeeCode).Single().RecruitEmployeeReferenceCode.Value;

        // Setting the key turns the next save into an edit of that row, so one reference still
        // remains.
        model.RecruitEmployeeReferenceCode = code;
        model.PhoneNumber = "0122";
        Assert.Equal(1, Service<RecruitEmployeeReferenceAppService>().Save(model));

        var listed = Assert.Single(Service<RecruitEmployeeReferenceAppService>().GetAll(employee.RecruitEmployeeCode));
        Assert.Equal(("Dr. Hany", "0122", "hany@example.com"), (listed.ReferenceName, listed.PhoneNumber, listed.Email));
        Assert.Equal("0122", Service<RecruitEmployeeReferenceAppService>().GetById(code).PhoneNumber);
        Assert.Equal(1, Service<RecruitEmployeeReferenceAppService>().Delete(code));
        Assert.Empty(Service<RecruitEmployeeReferenceAppService>().GetAll(employee.RecruitEmployeeCode));
    }

    [Fact]
    public void Skill_SaveListReadDelete_LevelNameByLanguage()
    {
        var employee = NewApplicant();
        var level = new SkillLevel { Name = "Expert", Arabic_Name = "خبير" };
        Seed(level);

        // SkillLevelCode comes from the seeded level's generated key.
        Service<RecruitEmployeeSkillAppService>().Save(new RecruitEmployeeSkillDto { RecruitEmployeeCode = employee.RecruitEmployeeCode, SkillLevelCode = level.SkillLevelCode, SkillName = "SQL" });

        var listed = Assert.Single(Service<RecruitEmployeeSkillAppService>().GetAll(employee.RecruitEmployeeCode));
        Assert.Equal(("SQL", "Expert"), (listed.SkillName, listed.SkillLevelName));
        AppConfiguration.CurrentLanguage = Languages.arabic;
        // After the static language switch, the level name is returned in Arabic.
        Assert.Equal("خبير", Service<RecruitEmployeeSkillAppService>().GetAll(employee.RecruitEmployeeCode)[0].SkillLevelName);
        var code = listed.RecruitEmployeeSkillCode.Value;
        Assert.Equal("SQL", Service<RecruitEmployeeSkillAppService>().GetById(code).SkillName);
        Assert.Equal(1, Service<RecruitEmployeeSkillAppService>().Delete(code));
    }
}

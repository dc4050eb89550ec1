/*
 * Tests the applicant personal-data flow of RecruitEmployeeAppService against the shared database
 * and files folder. Saving creates one applicant, copies the names and contact details onto the
 * ForeignerUser row, and writes the CV and identity card bytes under the applicant's folder;
 * saving again edits that applicant instead of adding another. Each service call uses a fresh
 * instance, so state passes only through the database and files.
 */
using BLL.OnlineRecruitment.AppService;
using DAL.OnlineRecruitment.Entities;
using DALTATO.Exceptions;
using Models.OnlineRecruitment;
using Models.OnlineRecruitment.Resource;
using SharedKernel.Global.Resource;

namespace Tests;

public class PersonalDataTests : TestBase
{
    [Fact]
    public void SavePersonalData_AddsApplicantWithCardAndFiles_ThenEditKeepsOneCard()
    {
        // Clears every config parameter, so no field is demanded and no settings left by another
        // test apply here.
        Config();
        var user = new ForeignerUser { Name = "old" };
        Seed(user);
        var model = new RecruitEmployeeDto
        {
            ForeignerUserCode = user.ForeignerUserCode, Name = "Mona Ali", Arabic_Name = "منى علي", Email = "mona@example.com",
            PhoneNumber = "0100", IdentityNumber = "A123", CVFilePath = "uploads/cv.pdf", CvFile = [1, 2],
            IdentityCardPath = "card1.png", IdentityCardFile = [3],
        };

        var code = Service<RecruitEmployeeAppService>().SavePersonalData(model);

        var read = Service<RecruitEmployeeAppService>().GetRecruitEmployeeByForeignerUser(user.ForeignerUserCode);
        // The stored CV path is only the file name, cv.pdf, even though the model sent
        // uploads/cv.pdf.
        Assert.Equal((code, "A123", "cv.pdf", "card1.png"), (read.RecruitEmployeeCode, read.IdentityNumber, read.CVFilePath, read.IdentityCardPath));
        Assert.Equal([1, 2], File.ReadAllBytes(FilePath("PersonalData", code, "cv.pdf")));
        // The identity card lands in an IdentityCard subfolder of the applicant's numbered folder,
        // apart from the CV.
        Assert.Equal([3], File.ReadAllBytes(FilePath("PersonalData", code, Path.Combine("IdentityCard", "card1.png"))));
        using (var db = Db())
        {
            var saved = db.ForeignerUsers.Find(user.ForeignerUserCode);
            Assert.Equal(("Mona Ali", "منى علي", "mona@example.com", "0100"), (saved.Name, saved.Arabic_Name, saved.Email, saved.PhoneNumber));
        }

        model.IdentityNumber = "B456";
        model.IdentityCardPath = "card2.png";
        // Returning the same code shows the second save updated the applicant found for this user
        // rather than inserting one.
        Assert.Equal(code, Service<RecruitEmployeeAppService>().SavePersonalData(model));

        read = Service<RecruitEmployeeAppService>().GetRecruitEmployeeByForeignerUser(user.ForeignerUserCode);
        Assert.Equal(("B456", "card2.png"), (read.IdentityNumber, read.IdentityCardPath));
        using (var db = Db())
        {
            Assert.Single(db.RecruitEmployees, e => e.ForeignerUserCode == user.ForeignerUserCode);
            // After the card changed from card1.png to card2.png, only one file row remains for
            // the applicant, so the card record is replaced, not added.
            Assert.Single(db.Set<RecruitEmployeeFile>(), f => f.RecruitEmployeeCode == code);
        }
    }

    [Fact]
    public void GetRecruitEmployeeByForeignerUser_WithoutApplicant_Refuses()
    {
        var user = new ForeignerUser { Name = "no cv" };
        Seed(user);

        // A user with no applicant row makes the lookup throw CustomException carrying the generic
        // no-data message.
        var error = Assert.Throws<CustomException>(() => Service<RecruitEmployeeAppService>().GetRecruitEmployeeByForeignerUser(user.ForeignerUserCode));
        Assert.Equal(CommonRes.MsgNoData, error.Message);
    }

    [Theory]
    [InlineData(nameof(RecruitmentRes.IdentityNumberRequired), "IsIdentityNumberRequired", "ShowIdentityNumber")]
    [InlineData(nameof(RecruitmentRes.GenderRequired), "IsGenderRequired", "ShowGender")]
    [InlineData(nameof(RecruitmentRes.MaritalRequired), "IsMaritalStatusRequired", "ShowMaritalStatus")]
    [InlineData(nameof(RecruitmentRes.MilitaryRequired), "REDisplayMilitaryStatus")]
    [InlineData(nameof(RecruitmentRes.BirthDateRequired), "Rec_DisplayBirthDate")]
    public void SavePersonalData_MissingFieldThatConfigAsksFor_Refuses(string message, params string[] parameters)
    {
        // Each named parameter is set to "true" and all others are removed. The identity number,
        // gender and marital cases set both the required and show flags, while the military and
        // birth date cases set only a display flag.
        Config([.. parameters.Select(p => (p, "true"))]);
        var user = new ForeignerUser();
        Seed(user);

        // The model carries only the user code, so every configured field is missing.
        var error = Assert.Throws<CustomException>(() =>
            Service<RecruitEmployeeAppService>().SavePersonalData(new RecruitEmployeeDto { ForeignerUserCode = user.ForeignerUserCode }));

        // The expected text is fetched by resource name, so it follows the English language set by
        // the base class.
        Assert.Equal(RecruitmentRes.ResourceManager.GetString(message), error.Message);
    }
}

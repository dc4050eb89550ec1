/*
 * Drops and recreates the whole database named by the connection string, so each run starts empty.
 * It seeds a foreigner user and two config flags through a plain context. Personal data is saved
 * through one service instance, and a second instance on a fresh context reads it back. The code
 * returned by the save is reused to print where the CV file should lie on disk.
 */
using AutoMapper;
using BLL.OnlineRecruitment;
using BLL.OnlineRecruitment.AppService;
using DAL.OnlineRecruitment.ApplicationContext;
using DAL.OnlineRecruitment.Entities;
using DAL.OnlineRecruitment.UnitOfWork;
using Models.OnlineRecruitment;

// Saves an applicant's personal data with a CV file, then reads it back, on the database that
// AppConfiguration.ConnectionString names (environment variable RECRUITMENT_DB).
AppConfiguration.RecruitmentFolder = Path.Combine(Path.GetTempPath(), "recruitment-example");
// Built from RecruitmentProfile, which holds the entity/DTO maps; the one mapper is shared by both
// service instances below.
var mapper = new MapperConfiguration(cfg => cfg.AddProfile<RecruitmentProfile>()).CreateMapper();

var context = new RecruitmentContext();
// EnsureDeleted then EnsureCreated removes any earlier database and builds the schema from
// RecruitmentContext's model, wiping whatever data the connection string points at.
context.Database.EnsureDeleted();
context.Database.EnsureCreated();
var user = new ForeignerUser { Name = "Sara Adel", Email = "sara@example.com" };
context.Add(user);
context.Add(new ConfigParameter { ConfigParameterId = "IsIdentityNumberRequired", Value = "true" });
context.Add(new ConfigParameter { ConfigParameterId = "ShowIdentityNumber", Value = "true" });
// Saving here gives the user its database-generated ForeignerUserCode, which the DTO below and the
// read-back both use.
context.SaveChanges();

// UnitOfWork wraps the seeding context, so this service works with the same change tracker that
// already holds the user.
var service = new RecruitEmployeeAppService(new UnitOfWork(context), mapper);
var code = service.SavePersonalData(new RecruitEmployeeDto
{
    ForeignerUserCode = user.ForeignerUserCode,
    Name = "Sara Adel",
    Arabic_Name = "سارة عادل",
    Email = "sara@example.com",
    PhoneNumber = "+20 100 000 0000",
    IdentityNumber = "29001011234567",
    MaritalCode = 1,
    CVFilePath = "cv.pdf",
    CvFile = "%PDF-1.4 curriculum vitae"u8.ToArray(),
    IdentityCardPath = "card.png",
    IdentityCardFile = [1, 2, 3],
});

// A new context holds no tracked entities from the save, so the values printed come from the
// database.
var reader = new RecruitEmployeeAppService(new UnitOfWork(new RecruitmentContext()), mapper);
var saved = reader.GetRecruitEmployeeByForeignerUser(user.ForeignerUserCode);
Console.WriteLine($"Applicant {code}: foreigner user {saved.ForeignerUserCode}, identity number {saved.IdentityNumber}, " +
    $"CV {saved.CVFilePath}, identity card {saved.IdentityCardPath}");
// Uses the same layout as CommonFunction.SaveByteFile: root folder, section folder, code padded to
// seven digits, file name; code 42 gives .../PersonalData/0000042/cv.pdf.
Console.WriteLine($"CV on disk: {Path.Combine(AppConfiguration.RecruitmentFolder, "PersonalData", code.ToString("0000000"), saved.CVFilePath)}");

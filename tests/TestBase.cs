/*
 * Shared test scaffolding: a fixture recreates the database and a temporary files folder once per
 * run. A base class hands out fresh contexts and services, seeds entities, replaces the config
 * parameters, and computes where saved files land. Each helper opens and disposes its own context,
 * so rows reach the next helper only through SaveChanges.
 */
using AutoMapper;
using BLL.OnlineRecruitment;
using DAL.OnlineRecruitment.ApplicationContext;
using DAL.OnlineRecruitment.Entities;
using DAL.OnlineRecruitment.UnitOfWork;
using SharedKernel.Global;

namespace Tests;

// One fresh database and one fresh files folder for the whole run; the tests share static settings, so they run one by one.
public class DatabaseFixture
{
    public DatabaseFixture()
    {
        using var context = new RecruitmentContext();
        // Dropping first removes data left by an earlier run before the schema is built from the
        // model.
        context.Database.EnsureDeleted();
        context.Database.EnsureCreated();
        AppConfiguration.RecruitmentFolder = Directory.CreateTempSubdirectory("recruitment-tests").FullName;
    }
}

[CollectionDefinition("database")]
public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
{
}

[Collection("database")]
public abstract class TestBase
{
    /// <summary>
    /// One mapper built from RecruitmentProfile is reused by every service the tests create.
    /// </summary>
    private static readonly IMapper Mapper = new MapperConfiguration(cfg => cfg.AddProfile<RecruitmentProfile>()).CreateMapper();

    protected TestBase()
    {
        // Runs before every test, so resource messages are compared against English text.
        AppConfiguration.CurrentLanguage = Languages.english;
    }

    // A service wired as the example wires it, on a context of its own, as one request of the caller.
    protected static T Service<T>() => (T)Activator.CreateInstance(typeof(T), new UnitOfWork(new RecruitmentContext()), Mapper);

    /// <summary>
    /// The caller owns and must dispose the returned context.
    /// </summary>
    protected static RecruitmentContext Db() => new();

    protected static void Seed(params object[] entities)
    {
        using var context = Db();
        context.AddRange(entities);
        context.SaveChanges();
    }

    protected static void Config(params (string Name, string Value)[] parameters)
    {
        using var context = Db();
        // Removing all rows first makes each call replace the whole configuration; with no
        // arguments, none is left.
        context.ConfigParameters.RemoveRange(context.ConfigParameters);
        context.ConfigParameters.AddRange(parameters.Select(p => new ConfigParameter { ConfigParameterId = p.Name, Value = p.Value }));
        context.SaveChanges();
    }

    protected static RecRecruitEmployee NewApplicant()
    {
        var user = new ForeignerUser { Name = "Omar Nabil", Arabic_Name = "عمر نبيل" };
        Seed(user);
        var employee = new RecRecruitEmployee { ForeignerUserCode = user.ForeignerUserCode };
        // A separate save lets the applicant take the user code filled in by the first save.
        Seed(employee);
        return employee;
    }

    /// <summary>
    /// The code is padded to seven digits: code 42 gives
    /// RecruitmentFolder/PersonalData/0000042/cv.pdf.
    /// </summary>
    protected static string FilePath(string folder, int code, string fileName) =>
        Path.Combine(AppConfiguration.RecruitmentFolder, folder, code.ToString("0000000"), fileName);
}

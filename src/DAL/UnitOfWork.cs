/*
 * Wraps one DbContext and shares it with every repository it hands out: Repository<T> objects and
 * a CommonRepository. Their adds, edits and removes are staged in that one change tracker. Nothing
 * is written until Commit calls SaveChanges, which writes them together.
 */
using DAL.OnlineRecruitment.Entities;
using Microsoft.EntityFrameworkCore;

namespace DAL.OnlineRecruitment.UnitOfWork;

public interface IUnitOfWork
{
    LogData LogData { get; set; }
    CommonRepository CommonRepository { get; }
    Repository<T> Repository<T>() where T : class;
    int Commit();
}

public class UnitOfWork : IUnitOfWork
{
    private readonly DbContext _context;

    public UnitOfWork(DbContext context)
    {
        _context = context;
        CommonRepository = new CommonRepository(context);
    }

    public LogData LogData { get; set; }
    public CommonRepository CommonRepository { get; }

    /// <summary>
    /// A new repository per call is cheap since it keeps only the context, and every repository
    /// sees the same tracked entities.
    /// </summary>
    public Repository<T> Repository<T>() where T : class => new(_context);

    /// <summary>
    /// Returns the number of entries SaveChanges wrote.
    /// </summary>
    public int Commit() => _context.SaveChanges();
}

public class Repository<T> where T : class
{
    private readonly DbContext _context;

    public Repository(DbContext context)
    {
        _context = context;
    }

    public IQueryable<T> GetAllQueryable() => _context.Set<T>();

    /// <summary>
    /// Find looks in the tracked entities before querying and returns null when no row has that
    /// key.
    /// </summary>
    public T GetById(object id) => _context.Set<T>().Find(id);

    public void Add(T entity) => _context.Set<T>().Add(entity);

    // The entity is often a new copy made by the mapper: copy its values onto the row, tracked or read now.
    public void Edit(object id, T entity) => _context.Entry(GetById(id)).CurrentValues.SetValues(entity);

    /// <summary>
    /// Only marks the entity as deleted; the row goes on the next Commit.
    /// </summary>
    public void Remove(T entity) => _context.Set<T>().Remove(entity);
}

public class CommonRepository
{
    private readonly DbContext _context;

    public CommonRepository(DbContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Null when no parameter has that name.
    /// </summary>
    public string GetConfigParameter(string name) => _context.Set<ConfigParameter>()
        .Where(p => p.ConfigParameterId == name).Select(p => p.Value).FirstOrDefault();

    /// <summary>
    /// Names missing from the table are simply absent: asking for "A" and "B" with only "A" stored
    /// gives one entry.
    /// </summary>
    public Dictionary<string, string> GetConfigParameterByIds(List<string> names) => _context.Set<ConfigParameter>()
        .Where(p => names.Contains(p.ConfigParameterId)).ToDictionary(p => p.ConfigParameterId, p => p.Value);
}

/*
 * Counts one foreigner user's applications by adding two figures from the unit of work's
 * repositories. The first is the number of undeclared-position rows attached to any of the user's
 * recruit-employee records. The second is the number of distinct jobs among the user's
 * job-applying-stage rows.
 */
using DAL.OnlineRecruitment.Entities;
using DAL.OnlineRecruitment.UnitOfWork;

namespace BLL.OnlineRecruitment.AppService;

public class CommonAppService : IAppService.ICommonAppService
{
    private readonly IUnitOfWork _unitOfWork;

    public CommonAppService(IUnitOfWork unitOfWork)
    {
        _unitOfWork = unitOfWork;
    }

    // Applications of a foreigner user: its undeclared positions and the jobs whose interview stages it is in.
    public int GetTotalApplicationsByForeigner(int foreignerUserCode)
    {
        // Kept as an unexecuted query, so EF can turn the Contains below into a subquery instead
        // of loading the codes first.
        var employeeCodes = _unitOfWork.Repository<RecRecruitEmployee>().GetAllQueryable()
            .Where(e => e.ForeignerUserCode == foreignerUserCode)
            .Select(e => e.RecruitEmployeeCode);

        var undeclaredPositions = _unitOfWork.Repository<RecRecruitEmployeeUndeclaredPosition>().GetAllQueryable()
            .Count(p => employeeCodes.Contains(p.RecruitEmployeeCode));

        // Distinct is needed because a user has one row per interview stage: two stages on the
        // same job count as one application.
        var jobs = _unitOfWork.Repository<RecJobApplyingStage>().GetAllQueryable()
            .Where(p => p.ForeignerUserCode == foreignerUserCode)
            .Select(p => p.RecruitJobCode).Distinct().Count();

        return undeclaredPositions + jobs;
    }
}

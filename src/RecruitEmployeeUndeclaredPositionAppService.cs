/*
 * Handles positions a recruit names outside the posted jobs. It extends CommonAppService, whose
 * GetTotalApplicationsByForeigner caps how many new entries may be added, against a limit read
 * from configuration. Delete finds an entry by position and recruit and refuses if the entry is
 * already applied for a job; otherwise it removes it. Save and Delete copy LogData to the unit of
 * work before committing.
 */
using AutoMapper;
using BLL.OnlineRecruitment.IAppService;
using DAL.OnlineRecruitment;
using DAL.OnlineRecruitment.ApplicationContext;
using DAL.OnlineRecruitment.UnitOfWork;
using Models.OnlineRecruitment;
using DALTATO.Exceptions;

namespace BLL.OnlineRecruitment.AppService
{
    public class RecruitEmployeeUndeclaredPositionAppService : CommonAppService, IRecruitEmployeeUndeclaredPositionAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public RecruitEmployeeUndeclaredPositionAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
        public LogData LogData { get; set; }

        public RecruitEmployeeUndeclaredPositionDto GetById(int id)
        {
            var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeUndeclaredPosition>()
                .GetById(id);

            return _mapper.Map<Entities.RecRecruitEmployeeUndeclaredPosition, RecruitEmployeeUndeclaredPositionDto>(entity);
        }

        public int Save(RecruitEmployeeUndeclaredPositionDto model)
        {
            _unitOfWork.LogData = LogData;

            // int.Parse throws if the parameter is missing or not a whole number, so Save fails
            // before any change.
            int maxAllowed = int.Parse(_unitOfWork.CommonRepository.GetConfigParameter("ResMaximumNumberOfJobsAllowedToApplyFor"));

            // Only new entries are counted against the limit, so edits always pass. With a limit
            // of 3 and 3 applications counted for ConnectionManager.ActionBy, 3 >= 3 rejects the
            // fourth.
            if (!model.RecruitEmployeeUndeclaredPositionCode.HasValue && GetTotalApplicationsByForeigner(ConnectionManager.ActionBy) >= maxAllowed)
            {
                // The resource text is formatted with the limit, so the message shows the
                // configured number.
                throw new CustomException(string.Format(Models.OnlineRecruitment.Resource.RecruitmentRes.YouCannotApplyForMoreThanJobsMsg, maxAllowed));
            }

            var entity = _mapper.Map<Entities.RecRecruitEmployeeUndeclaredPosition>(model);

            // A code present means an edit keyed by the mapped entity's code; no code means an
            // insert.
            if (model.RecruitEmployeeUndeclaredPositionCode.HasValue)
            {
                _unitOfWork.Repository<Entities.RecRecruitEmployeeUndeclaredPosition>().Edit
                    (entity.RecruitEmployeeUndeclaredPositionCode, entity);
            }
            else
            {
                _unitOfWork.Repository<Entities.RecRecruitEmployeeUndeclaredPosition>().Add(entity);
            }

            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Works from position and recruit codes, not a row key, so it first looks the entry up
        /// through the private helper.
        /// </summary>
        public int Delete(string positionCode, int recruitEmployeeCode)
        {
            _unitOfWork.LogData = LogData;

            var recruitUndeclaredPosition = GetRecruitEmployeeUndeclaredPosition(positionCode, recruitEmployeeCode);

            // An entry already applied for is never removed. The caller gets a DeleteFailed
            // CustomException, and nothing is committed.
            if (!recruitUndeclaredPosition.IsAppliedForJob)
            {
                // Reloads the entity by the code held in the DTO, because the helper returns a
                // mapped copy rather than the repository entity.
                var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeUndeclaredPosition>()
                    .GetById(recruitUndeclaredPosition.RecruitEmployeeUndeclaredPositionCode.GetValueOrDefault());
                _unitOfWork.Repository<Entities.RecRecruitEmployeeUndeclaredPosition>().Remove(entity);

                return _unitOfWork.Commit();
            }
            else
            {
                throw new CustomException(Models.OnlineRecruitment.Resource.RecruitmentRes.DeleteFailed);
            }
        }

        /// <summary>
        /// Throws a no-data CustomException when nothing matches, so Delete never handles null.
        /// With several matches, the first one is taken.
        /// </summary>
        private RecruitEmployeeUndeclaredPositionDto GetRecruitEmployeeUndeclaredPosition(string positionCode, int recruitEmployeeCode)
        {
            var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeUndeclaredPosition>().GetAllQueryable()
                .Where(x => x.PositionCode == positionCode
                    && x.RecruitEmployeeCode == recruitEmployeeCode).FirstOrDefault()
                    ?? throw new CustomException(SharedKernel.Global.Resource.CommonRes.MsgNoData);

            return _mapper.Map<Entities.RecRecruitEmployeeUndeclaredPosition, RecruitEmployeeUndeclaredPositionDto>(entity);
        }

    }
}

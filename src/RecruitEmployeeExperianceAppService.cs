/*
 * Reads and writes a recruit's work-experience records through the unit of work's generic
 * repository. GetAll builds each DTO inside its query, choosing Arabic or English lookup names
 * from the current language. GetById and GetEmployeeExperianceByRecruitJobCode load an entity and
 * hand it to AutoMapper instead. Save and Delete copy the LogData property onto the unit of work
 * before changing anything, then return the value of Commit, so LogData should be set on the
 * service before either is called.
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
    public class RecruitEmployeeExperianceAppService : IRecruitEmployeeExperianceAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public RecruitEmployeeExperianceAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Set by the caller. Save and Delete pass the value it holds at call time to the unit of
        /// work, null included.
        /// </summary>
        public LogData LogData { get; set; }

        /// <summary>
        /// Filters by the recruit's code and writes each DTO field in the projection. CompanySize
        /// is text built from the size row's bounds: FromSize 10 and ToSize 50 give " From 10 To
        /// 50" in English, with a leading space. A code with no rows yields an empty list.
        /// </summary>
        public List<RecruitEmployeeExperianceDto> GetAll(int employeeCode)
        {
            return _unitOfWork.Repository<Entities.RecRecruitEmployeeExperiance>().GetAllQueryable()
                .Where(p => p.RecruitEmployeeCode == employeeCode)
                .Select(p => new RecruitEmployeeExperianceDto
                {
                    RecruitEmployeeExperianceCode = p.RecruitEmployeeExperianceCode,
                    RecruitEmployeeCode = p.RecruitEmployeeCode,
                    PositionName = AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.arabic ?
                    p.PositionCodeNavigation.Arabic_Name : p.PositionCodeNavigation.Name,
                    CompanyDomainName = AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.arabic ?
                    p.CompanyDomainCodeNavigation.Arabic_Name : p.CompanyDomainCodeNavigation.Name,
                    CompanyName = p.CompanyName,
                    JobDescription = p.JobDescription,
                    CompanySizeCode = p.CompanySizeCode,
                    CompanySize = AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.arabic ?
                    " من " + p.CompanySizeCodeNavigation.FromSize + " الى " + p.CompanySizeCodeNavigation.ToSize :
                    " From " + p.CompanySizeCodeNavigation.FromSize + " To " + p.CompanySizeCodeNavigation.ToSize,
                    TillNow = p.TillNow,
                    FromDate = p.FromDate,
                    ToDate = p.ToDate,
                    Area = p.Area,
                    PreviousSalary = p.PreviousSalary
                }).ToList();
        }

        /// <summary>
        /// Loads by key and maps with AutoMapper, so which fields are filled depends on the mapping
        /// profile, not on GetAll's projection.
        /// </summary>
        public RecruitEmployeeExperianceDto GetById(int id)
        {
            var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeExperiance>()
                .GetById(id);

            return _mapper.Map<RecruitEmployeeExperianceDto>(entity);
        }

        public int Save(RecruitEmployeeExperianceDto model)
        {
            // Carries the caller's LogData into the commit below.
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<Entities.RecRecruitEmployeeExperiance>(model);

            // Company domain and size become required only when their config parameters convert to
            // true. Convert.ToBoolean gives false for null, so a missing parameter switches the
            // check off. Both checks run before any repository call, so a rejected model leaves
            // nothing pending.
            if (Convert.ToBoolean(_unitOfWork.CommonRepository.GetConfigParameter("Rec_DisplayCompanyDomain")))
            {
                if (!model.CompanyDomainCode.HasValue)
                {
                    throw new CustomException(Models.OnlineRecruitment.Resource.RecruitmentRes.CompanyDomainRequired);
                }
            }
            if (Convert.ToBoolean(_unitOfWork.CommonRepository.GetConfigParameter("Rec_DisplayCompanySize")))
            {
                if (!model.CompanySizeCode.HasValue)
                {
                    throw new CustomException(Models.OnlineRecruitment.Resource.RecruitmentRes.CompanySizeRequired);
                }
            }

            // A model with a code is edited under the mapped entity's code; one without a code is
            // added as a new row.
            if (model.RecruitEmployeeExperianceCode.HasValue)
            {
                _unitOfWork.Repository<Entities.RecRecruitEmployeeExperiance>().Edit
                    (entity.RecruitEmployeeExperianceCode, entity);
            }
            else
            {
                _unitOfWork.Repository<Entities.RecRecruitEmployeeExperiance>().Add(entity);
            }

            // Returns Commit's result unchanged, with no separate success flag.
            return _unitOfWork.Commit();
        }

        public int Delete(int id)
        {
            _unitOfWork.LogData = LogData;

            var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeExperiance>().GetById(id);
            _unitOfWork.Repository<Entities.RecRecruitEmployeeExperiance>().Remove(entity);

            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Takes the first row matching both the job and the recruit. No order is given, so with
        /// several matches the database picks which one comes first. With no match, null is passed
        /// to the mapper.
        /// </summary>
        public RecruitEmployeeExperianceDto GetEmployeeExperianceByRecruitJobCode(int recruitJobCode, int recruitEmployeeCode)
        {
            var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeExperiance>()
                .GetAllQueryable()
                .Where(p => p.RecruitJobCode == recruitJobCode && p.RecruitEmployeeCode == recruitEmployeeCode)
                .FirstOrDefault();

            return _mapper.Map<Entities.RecRecruitEmployeeExperiance, RecruitEmployeeExperianceDto>(entity);
        }
    }
}

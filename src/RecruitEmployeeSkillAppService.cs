/*
 * Manages a recruit's skill entries through the unit of work's generic repository. GetAll projects
 * skill rows with their level name in the current language. GetById maps a single entity with
 * AutoMapper. Save and Delete copy the LogData property to the unit of work first, then return
 * Commit's result.
 */
using AutoMapper;
using BLL.OnlineRecruitment.IAppService;
using DAL.OnlineRecruitment;
using DAL.OnlineRecruitment.ApplicationContext;
using DAL.OnlineRecruitment.UnitOfWork;
using Models.OnlineRecruitment;

namespace BLL.OnlineRecruitment.AppService
{
    public class RecruitEmployeeSkillAppService : IRecruitEmployeeSkillAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public RecruitEmployeeSkillAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
        public LogData LogData { get; set; }

        /// <summary>
        /// Each DTO gets the skill level's Arabic name when the current language is Arabic, and its
        /// English name for any other language. A recruit with no skills gives an empty list.
        /// </summary>
        public List<RecruitEmployeeSkillDto> GetAll(int employeeCode)
        {
            return _unitOfWork.Repository<Entities.RecRecruitEmployeeSkill>().GetAllQueryable()
                .Where(p => p.RecruitEmployeeCode == employeeCode)
                .Select(p => new RecruitEmployeeSkillDto
                {
                    RecruitEmployeeSkillCode = p.RecruitEmployeeSkillCode,
                    RecruitEmployeeCode = p.RecruitEmployeeCode,
                    SkillLevelCode = p.SkillLevelCode,
                    SkillLevelName = AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.arabic ?
                    p.SkillLevelCodeNavigation.Arabic_Name : p.SkillLevelCodeNavigation.Name,
                    SkillName = p.SkillName
                }).ToList();
        }

        public RecruitEmployeeSkillDto GetById(int id)
        {
            var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeSkill>()
                .GetById(id);

            // Fields are filled by the AutoMapper profile, not by GetAll's projection, so
            // SkillLevelName may differ between the two.
            return _mapper.Map<Entities.RecRecruitEmployeeSkill, RecruitEmployeeSkillDto>(entity);
        }

        public int Save(RecruitEmployeeSkillDto model)
        {
            // The caller's LogData must be set before this call, since it is copied here, ahead of
            // the commit.
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<Entities.RecRecruitEmployeeSkill>(model);

            // A present skill code means the mapped entity replaces the stored row; an absent code
            // means a new row is added.
            if (model.RecruitEmployeeSkillCode.HasValue)
            {
                _unitOfWork.Repository<Entities.RecRecruitEmployeeSkill>().Edit
                    (entity.RecruitEmployeeSkillCode, entity);
            }
            else
            {
                _unitOfWork.Repository<Entities.RecRecruitEmployeeSkill>().Add(entity);
            }

            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Deletes the row found by key and returns Commit's count; LogData is copied first as in
        /// Save.
        /// </summary>
        public int Delete(int id)
        {
            _unitOfWork.LogData = LogData;

            var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeSkill>().GetById(id);
            _unitOfWork.Repository<Entities.RecRecruitEmployeeSkill>().Remove(entity);

            return _unitOfWork.Commit();
        }
    }
}

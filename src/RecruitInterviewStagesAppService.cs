/*
 * Reads and updates the interview stages of a candidate's application to a job.
 * GetJobApplyingStages eagerly loads the stage, candidate, job and position rows, brings the
 * matching stages into memory, and then builds DTOs with names in the current language.
 * GetJobApplyingStage maps a single stage with AutoMapper. SaveJobApplyingStage changes only the
 * candidate's opinion on one stage and commits it with the caller's LogData.
 */
using AutoMapper;
using BLL.OnlineRecruitment.IAppService;
using DAL.OnlineRecruitment;
using DAL.OnlineRecruitment.ApplicationContext;
using DAL.OnlineRecruitment.UnitOfWork;
using Microsoft.EntityFrameworkCore;
using Models.OnlineRecruitment;
using SharedKernel.Global;
using SharedKernel.Global.Entities;

namespace BLL.OnlineRecruitment.AppService
{
    public class RecruitInterviewStagesAppService : IRecruitInterviewStagesAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public RecruitInterviewStagesAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
        public LogData LogData { get; set; }

        /// <summary>
        /// The ToList before Select runs the query with its Includes first, so the navigation reads
        /// and the language choice happen in memory on loaded rows. English picks Name; any other
        /// language picks Arabic_Name. No match gives an empty list.
        /// </summary>
        public List<JobApplyingStagesDto> GetJobApplyingStages(int recruitJobCode, int foreignerUserCode)
        {
            return _unitOfWork.Repository<Entities.RecJobApplyingStage>().GetAllQueryable()
                .Include(p => p.PersonalInterviewStageCodeNavigation)
                .Include(p => p.ForeignerUserCodeNavigation)
                .Include(p => p.RecruitJobCodeNavigation)
                .Include(p => p.RecruitJobCodeNavigation.PositionCodeNavigation)
                .Where(p => p.RecruitJobCode == recruitJobCode && p.ForeignerUserCode == foreignerUserCode).ToList()
                .Select(x => new JobApplyingStagesDto
                {
                    JobApplyingStageCode = x.JobApplyingStageCode,
                    PersonalInterviewStageCode = x.PersonalInterviewStageCode,
                    PersonalInterviewStageName = AppConfiguration.CurrentLanguage ==
                    Languages.english ? x.PersonalInterviewStageCodeNavigation.Name :
                    x.PersonalInterviewStageCodeNavigation.Arabic_Name,
                    SendInvetation = x.SendInvetation,
                    TestResult = x.TestResult,
                    NeedCandidateOpinion = x.PersonalInterviewStageCodeNavigation.NeedCandidateOpinion,
                    CandidateOpinion = x.CandidateOpinion,
                    CandidateNmae = AppConfiguration.CurrentLanguage == Languages.english ?
                    x.ForeignerUserCodeNavigation.Name : x.ForeignerUserCodeNavigation.Arabic_Name,
                    RecruitJobName = AppConfiguration.CurrentLanguage == Languages.english ?
                    x.RecruitJobCodeNavigation.PositionCodeNavigation.Name :
                    x.RecruitJobCodeNavigation.PositionCodeNavigation.Arabic_Name,
                }).ToList();
        }

        public JobApplyingStagesDto GetJobApplyingStage(int id)
        {
            var entity = _unitOfWork.Repository<Entities.RecJobApplyingStage>().GetById(id);

            // Unlike the list, this relies on the AutoMapper profile, so the name fields depend on
            // that mapping.
            return _mapper.Map<Entities.RecJobApplyingStage, JobApplyingStagesDto>(entity);
        }

        /// <summary>
        /// Loads the stage, overwrites CandidateOpinion with the given text (null included), and
        /// saves the whole entity back. Every other field keeps its loaded value.
        /// </summary>
        public int SaveJobApplyingStage(int JobApplyingStageCode, string CandidateOpinion)
        {
            _unitOfWork.LogData = LogData;

            var entity = _unitOfWork.Repository<Entities.RecJobApplyingStage>().GetById(JobApplyingStageCode);

            entity.CandidateOpinion = CandidateOpinion;

            _unitOfWork.Repository<Entities.RecJobApplyingStage>().Edit(entity.JobApplyingStageCode, entity);

            // Returns Commit's count, so a caller can treat 0 as nothing saved.
            return _unitOfWork.Commit();
        }

    }
}

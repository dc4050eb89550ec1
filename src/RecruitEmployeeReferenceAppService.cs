/*
 * Lists, loads, saves and deletes a recruit's reference contacts through the unit of work's
 * generic repository. GetAll copies plain columns into DTOs inside the query, while GetById maps a
 * loaded entity with AutoMapper. Save and Delete pass the LogData property to the unit of work
 * before committing, and both return Commit's result.
 */
using AutoMapper;
using BLL.OnlineRecruitment.IAppService;
using DAL.OnlineRecruitment;
using DAL.OnlineRecruitment.UnitOfWork;
using Models.OnlineRecruitment;

namespace BLL.OnlineRecruitment.AppService
{
    public class RecruitEmployeeReferenceAppService : IRecruitEmployeeReferenceAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public RecruitEmployeeReferenceAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
        public LogData LogData { get; set; }

        /// <summary>
        /// Plain column copy, with no lookup names and no language choice. A recruit with no
        /// references gives an empty list.
        /// </summary>
        public List<RecruitEmployeeReferenceDto> GetAll(int employeeCode)
        {
            return _unitOfWork.Repository<Entities.RecRecruitEmployeeReference>().GetAllQueryable()
                .Where(p => p.RecruitEmployeeCode == employeeCode)
                .Select(p => new RecruitEmployeeReferenceDto
                {
                    RecruitEmployeeReferenceCode = p.RecruitEmployeeReferenceCode,
                    RecruitEmployeeCode = p.RecruitEmployeeCode,
                    ReferenceName = p.ReferenceName,
                    PhoneNumber = p.PhoneNumber,
                    JobDescription = p.JobDescription,
                    Email = p.Email
                }).ToList();
        }

        public RecruitEmployeeReferenceDto GetById(int id)
        {
            var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeReference>()
                .GetById(id);

            // Which DTO fields are filled depends on the AutoMapper profile for this entity pair.
            return _mapper.Map<Entities.RecRecruitEmployeeReference, RecruitEmployeeReferenceDto>(entity);
        }

        public int Save(RecruitEmployeeReferenceDto model)
        {
            // Hands the caller's LogData to the unit of work so it goes along with this commit.
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<Entities.RecRecruitEmployeeReference>(model);

            // Nothing is validated here. A model with a code is edited in place under the mapped
            // entity's code, and one without is inserted.
            if (model.RecruitEmployeeReferenceCode.HasValue)
            {
                _unitOfWork.Repository<Entities.RecRecruitEmployeeReference>().Edit
                    (entity.RecruitEmployeeReferenceCode, entity);
            }
            else
            {
                _unitOfWork.Repository<Entities.RecRecruitEmployeeReference>().Add(entity);
            }

            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Loads the row by key and removes it, passing the loaded entity straight to Remove. What
        /// an unknown id does is decided by the repository.
        /// </summary>
        public int Delete(int id)
        {
            _unitOfWork.LogData = LogData;

            var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeReference>().GetById(id);
            _unitOfWork.Repository<Entities.RecRecruitEmployeeReference>().Remove(entity);

            return _unitOfWork.Commit();
        }
    }
}

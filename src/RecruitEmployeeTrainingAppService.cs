/*
 * Stores a recruit's training courses and the certificate file that may come with each one. Save
 * commits the row first and writes the file bytes through CommonFunction.SaveByteFile only after a
 * positive commit count, using the code read from the saved entity. Delete commits the removal,
 * then deletes the matching certificate from that code's training folder. Both write paths copy
 * LogData to the unit of work first.
 */
using AutoMapper;
using BLL.OnlineRecruitment.IAppService;
using DAL.OnlineRecruitment;
using DAL.OnlineRecruitment.ApplicationContext;
using DAL.OnlineRecruitment.UnitOfWork;
using Models.OnlineRecruitment;
using DALTATO.Exceptions;
using System.IO;

namespace BLL.OnlineRecruitment.AppService
{
    public class RecruitEmployeeTrainingAppService : IRecruitEmployeeTrainingAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public RecruitEmployeeTrainingAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
        public LogData LogData { get; set; }

        /// <summary>
        /// Copies columns straight into DTOs, including CertificateFilePath, which Delete compares
        /// with file names on disk.
        /// </summary>
        public List<RecruitEmployeeTrainingDto> GetAll(int employeeCode)
        {
            return _unitOfWork.Repository<Entities.RecRecruitEmployeeTraining>().GetAllQueryable()
                .Where(p => p.RecruitEmployeeCode == employeeCode)
                .Select(p => new RecruitEmployeeTrainingDto
                {
                    RecruitEmployeeTrainingCode = p.RecruitEmployeeTrainingCode,
                    RecruitEmployeeCode = p.RecruitEmployeeCode,
                    TrainingCompanyName = p.TrainingCompanyName,
                    TrainingAddress = p.TrainingAddress,
                    TrainingHours = p.TrainingHours,
                    FromDate = p.FromDate,
                    ToDate = p.ToDate,
                    CertificateFilePath = p.CertificateFilePath
                }).ToList();
        }

        public RecruitEmployeeTrainingDto GetById(int id)
        {
            var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeTraining>()
                .GetById(id);

            return _mapper.Map<Entities.RecRecruitEmployeeTraining, RecruitEmployeeTrainingDto>(entity);
        }

        public int Save(RecruitEmployeeTrainingDto model)
        {
            _unitOfWork.LogData = LogData;

            var entity = _mapper.Map<Entities.RecRecruitEmployeeTraining>(model);

            if (model.RecruitEmployeeTrainingCode.HasValue)
            {
                _unitOfWork.Repository<Entities.RecRecruitEmployeeTraining>().Edit
                    (entity.RecruitEmployeeTrainingCode, entity);
            }
            else
            {
                _unitOfWork.Repository<Entities.RecRecruitEmployeeTraining>().Add(entity);
            }

            // Committing before any file work means the code read from the entity afterwards is
            // the stored one, and a failed commit writes no file.
            int result = _unitOfWork.Commit();

            // No file is written when Commit returns 0 or the model carries no file bytes. The
            // file name comes from CertificateFilePath, and "Training" is passed as the folder
            // label.
            if (result > 0 && model.File != null)
            {
                // Copies the stored code back onto the model, so a caller holding the model sees
                // the new row's code.
                model.RecruitEmployeeTrainingCode = entity.RecruitEmployeeTrainingCode;
                CommonFunction.SaveByteFile(model.CertificateFilePath, model.File,
                    model.RecruitEmployeeTrainingCode.GetValueOrDefault(), "Training");
            }

            return result;
        }

        public int Delete(int id)
        {
            _unitOfWork.LogData = LogData;

            // Loaded before removal so its CertificateFilePath is still readable after Commit.
            var entity = _unitOfWork.Repository<Entities.RecRecruitEmployeeTraining>().GetById(id);
            _unitOfWork.Repository<Entities.RecRecruitEmployeeTraining>().Remove(entity);

            int result = _unitOfWork.Commit();

            if (result > 0)
            {
                // The folder is RecruitmentFolder/Training/ followed by the id padded to seven
                // digits; id 42 becomes 0000042. A missing folder skips the cleanup.
                if (Directory.Exists(Path.Combine(AppConfiguration.RecruitmentFolder, "Training", id.ToString("0000000"))))
                {
                    // Only files named exactly like the removed row's CertificateFilePath are
                    // deleted; other files in the folder stay.
                    var files = new DirectoryInfo(Path.Combine
                        (AppConfiguration.RecruitmentFolder, "Training", id.ToString("0000000"))).GetFiles()
                            .Where(file => entity.CertificateFilePath == file.Name);

                    foreach (var item in files)
                    {
                        item.Delete();
                    }
                }
            }

            return result;
        }
    }
}

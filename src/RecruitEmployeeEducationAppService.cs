/*
 * Lists, reads, saves and deletes an applicant's education records, keeping any uploaded
 * certificate file on disk under an "Education" folder keyed by the education code. Listing
 * resolves the education status, country and grade names in Arabic or in the other language, by
 * the current application language. Save and Delete commit to the database first and touch the
 * file only when the commit reported changes. LogData is passed to the unit of work before each
 * change.
 */
using AutoMapper;
using DAL.OnlineRecruitment;
using DAL.OnlineRecruitment.Entities;
using DAL.OnlineRecruitment.UnitOfWork;
using Models.OnlineRecruitment;
using Models.OnlineRecruitment.Resource;
using SharedKernel.Global.Resource;
using SharedKernel.OnlineRecruitment;

namespace BLL.OnlineRecruitment.AppService;

public class RecruitEmployeeEducationAppService : IAppService.IRecruitEmployeeEducationAppService, ILogData
{
    public LogData LogData { get; set; }

    private readonly IUnitOfWork _unitOfWork;
    private readonly IMapper _mapper;

    public RecruitEmployeeEducationAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public List<RecruitEmployeeEducationDto> GetAll(int employeeCode)
    {
        // Projects to DTOs inside the query. An applicant with no education rows gives an empty
        // list.
        return _unitOfWork.Repository<RecRecruitEmployeeEducation>().GetAllQueryable()
            .Where(p => p.RecruitEmployeeCode == employeeCode)
            .Select(p => new RecruitEmployeeEducationDto
            {
                RecruitEmployeeEducationCode = p.RecruitEmployeeEducationCode,
                RecruitEmployeeCode = p.RecruitEmployeeCode,
                FacultyName = p.FacultyName,
                EducationStatusName = ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.arabic
                    ? p.EducationStatusCodeNavigation.Arabic_Name : p.EducationStatusCodeNavigation.Name,
                CountryName = ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.arabic
                    ? p.CountryCodeNavigation.Arabic_Name : p.CountryCodeNavigation.Name,
                GradeName = ApplicationContext.AppConfiguration.CurrentLanguage == SharedKernel.Global.Languages.arabic
                    ? p.GradeCodeNavigation.Arabic_Name : p.GradeCodeNavigation.Name,
                GraduationDate = p.GraduationDate,
                Description = p.Description,
                TillNow = p.TillNow,
                CertificateFilePath = p.CertificateFilePath,
            })
            .ToList();
    }

    public RecruitEmployeeEducationDto GetById(int id)
    {
        var entity = _unitOfWork.Repository<RecRecruitEmployeeEducation>().GetById(id);

        return _mapper.Map<RecruitEmployeeEducationDto>(entity);
    }

    public int Save(RecruitEmployeeEducationDto model)
    {
        _unitOfWork.LogData = LogData;
        // Keeps only the file name. A null path stays null, and that skips the file write below.
        model.CertificateFilePath = Path.GetFileName(model.CertificateFilePath);
        var entity = _mapper.Map<RecRecruitEmployeeEducation>(model);

        // A null code adds a new row. Any present value, zero included, edits.
        if (model.RecruitEmployeeEducationCode.HasValue)
        {
            _unitOfWork.Repository<RecRecruitEmployeeEducation>().Edit(entity.RecruitEmployeeEducationCode, entity);
        }
        else
        {
            _unitOfWork.Repository<RecRecruitEmployeeEducation>().Add(entity);
        }

        var result = _unitOfWork.Commit();
        if (model.File != null && result > 0 && model.CertificateFilePath != null)
        {
            // Uses the entity's code, which for a new row is the one produced by the commit. The
            // model's code is not updated.
            CommonFunction.SaveByteFile(model.CertificateFilePath, model.File, entity.RecruitEmployeeEducationCode, "Education");

        }
        // Returns the commit count, so callers do not get a new row's code from this method.
        return result;
    }

    public int Delete(int id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.Repository<RecRecruitEmployeeEducation>().GetById(id);
        _unitOfWork.Repository<RecRecruitEmployeeEducation>().Remove(entity);
        var result = _unitOfWork.Commit();
        if (result > 0)
        {
            // The folder name pads the code to seven digits, e.g. 7 gives "0000007".
            var folderPath = Path.Combine(ApplicationContext.AppConfiguration.RecruitmentFolder, "Education", id.ToString("0000000"));
            if (Directory.Exists(folderPath))
            {
                var dir = new DirectoryInfo(folderPath);
                var files = dir.GetFiles();
                // The entity was loaded before Remove, and its CertificateFilePath is still read
                // here to pick the one file to delete. Other files in the folder are left.
                var fileToRemove = files.Where(file => entity.CertificateFilePath == file.Name);
                foreach (var item in fileToRemove)
                {
                    item.Delete();
                }
            }
        }
        return result;
    }


}

/*
 * Lists, reads, saves and deletes an applicant's certificate records, keeping each uploaded
 * certificate file on disk. Save strips the path to a file name, adds or edits the row, commits,
 * and then writes the bytes under the certificate's code. Delete removes the row, commits, and
 * then deletes the matching file from a folder named by the padded certificate code. Both pass
 * LogData to the unit of work before making any change.
 */
using AutoMapper;
using AutoMapper.Execution;
using DAL.OnlineRecruitment;
using DAL.OnlineRecruitment.Entities;
using DAL.OnlineRecruitment.UnitOfWork;
using Models.OnlineRecruitment;
using Models.OnlineRecruitment.Resource;
using SharedKernel.Global.Resource;
using SharedKernel.OnlineRecruitment;

namespace BLL.OnlineRecruitment.AppService;

public class RecruitEmployeeCertificateAppService : IAppService.IRecruitEmployeeCertificateAppService, ILogData
{


    public LogData LogData { get; set; }

    private readonly IUnitOfWork _unitOfWork;
    private readonly IMapper _mapper;

    public RecruitEmployeeCertificateAppService(IUnitOfWork unitOfWork, IMapper mapper)
    {
        _unitOfWork = unitOfWork;
        _mapper = mapper;
    }

    public List<RecruitEmployeeCertificateDto> GetAll(int employeeCode)
    {
        // Projects straight to DTOs inside the query, so only these columns are read. An applicant
        // with no certificates gives an empty list.
        return _unitOfWork.Repository<RecRecruitEmployeeCertificate>().GetAllQueryable()
            .Where(p => p.RecruitEmployeeCode == employeeCode)
            .Select(p => new RecruitEmployeeCertificateDto
            {
                RecruitEmployeeCertificateCode = p.RecruitEmployeeCertificateCode,
                RecruitEmployeeCode = p.RecruitEmployeeCode,
                CertificateName = p.CertificateName,
                TillNow = p.TillNow,
                FromDate = p.FromDate,
                ToDate = p.ToDate,
                CertificateFilePath = p.CertificateFilePath
            })
            .ToList();
    }

    public RecruitEmployeeCertificateDto GetById(int id)
    {
        var entity = _unitOfWork.Repository<RecRecruitEmployeeCertificate>().GetById(id);

        return _mapper.Map<RecRecruitEmployeeCertificate, RecruitEmployeeCertificateDto>(entity);
    }

    public int Save(RecruitEmployeeCertificateDto model)
    {
        _unitOfWork.LogData = LogData;
        model.CertificateFilePath = Path.GetFileName(model.CertificateFilePath);
        var entity = _mapper.Map<RecRecruitEmployeeCertificate>(model);

        // Any present code, even zero, means edit. Only a null code adds a new row.
        if (model.RecruitEmployeeCertificateCode.HasValue)
        {
            _unitOfWork.Repository<RecRecruitEmployeeCertificate>().Edit(entity.RecruitEmployeeCertificateCode, entity);
        }
        else
        {
            _unitOfWork.Repository<RecRecruitEmployeeCertificate>().Add(entity);
        }

        var result = _unitOfWork.Commit();
        if (result > 0 && model.File != null)
        {
            // The code is copied back only when a file is written. A new certificate saved without
            // a file leaves the model's code null.
            model.RecruitEmployeeCertificateCode = entity.RecruitEmployeeCertificateCode;
            CommonFunction.SaveByteFile(model.CertificateFilePath, model.File,model.RecruitEmployeeCertificateCode.GetValueOrDefault(),"Certificate");

        }

        // Returns the commit count, not the certificate code.
        return result;
    }

    public int Delete(int id)
    {
        _unitOfWork.LogData = LogData;
        var entity = _unitOfWork.Repository<RecRecruitEmployeeCertificate>().GetById(id);
        _unitOfWork.Repository<RecRecruitEmployeeCertificate>().Remove(entity);
        var result = _unitOfWork.Commit();
        if (result > 0)
        {
            // The folder name is the code padded to seven digits, e.g. 42 gives "0000042". Codes
            // with more than seven digits are written in full.
            var folderPath = Path.Combine(ApplicationContext.AppConfiguration.RecruitmentFolder, "Certificate", id.ToString("0000000"));
            if (Directory.Exists(folderPath))
            {
                var dir = new DirectoryInfo(folderPath);
                var files = dir.GetFiles();
                // Only a file whose name equals the stored certificate file name is deleted. Other
                // files and the folder itself stay.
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

/*
 * Builds a filtered report and opens it. CreateReport fills a DSReportData from FilterField and
 * FilterValue, has ReportGenerator write report.htm, and records the folder it used; OpenReport
 * then hands that file to the shell. If the shell launch throws a Win32Exception, OpenReport
 * starts iexplore directly with the file.
 */
using TelreRo.HomeManager.DAL ;
using System.Data ;
using System.Diagnostics ;
using System.ComponentModel ;
using System.IO ;

namespace TelreRo.HomeManager.BL
{
	public class ReportManager
	{
		private string				reportname ;
		private FormFilterMode		filterfield ;
		private string				filtervalue ;
		private string				temppath;
		
		public ReportManager()
		{
		}
		
		public string ReportName
		{
			get { return this.reportname ; }
			set { this.reportname = value ; }
		}

		private void CreateReport(GroupBy groupByField, bool includePictures)
		{
			DataSet reportdataset = new DSReportData(FilterField, FilterValue) ;

			ReportGenerator reportgenerator = new ReportGenerator() ;

			reportgenerator.ReportData = reportdataset ;
			reportgenerator.GroupField = groupByField ;
			reportgenerator.IncludePictures = includePictures ;
			reportgenerator.OutputReport() ;

			// OpenReport builds the report path from this value, so it must come from the
			// generator that just wrote the file.
			temppath = reportgenerator.TempPath ;
		}

		public void OpenReport(GroupBy groupByField, bool includePictures)
		{
			CreateReport(groupByField, includePictures) ;

			using (Process process = new Process())
			{
				process.StartInfo.UseShellExecute = true ;
				process.StartInfo.FileName = temppath + "\\report.htm" ;

				try
				{
					// With UseShellExecute, the .htm opens in whatever program is associated with
					// that file type.
					process.Start() ;
				}
				catch (Win32Exception)
				{
					ProcessStartInfo info = new ProcessStartInfo("iexplore", temppath + "\\report.htm");
					// The root of the report's drive: C:\ on Windows, / where there are no drives.
					info.WorkingDirectory = Path.GetPathRoot(temppath);
					using (Process.Start(info))
					{
					}
				}
			}
		}

		public FormFilterMode FilterField
		{
			get { return this.filterfield ; }
			set { this.filterfield = value ; }
		}

		public string FilterValue
		{
			get { return this.filtervalue ; }
			set { this.filtervalue = value ; }
		}
	}
}

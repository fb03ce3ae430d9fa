/*
 * Turns a DataSet into an HTML report in two steps. The data is written with its schema to
 * data.xml under TempPath, and then an XSLT stylesheet transforms that file into report.htm in the
 * same folder. OutputReport runs the steps in that order because the transform reads the file name
 * the first step records. The stylesheet comes from TranslationFilePath, which IncludePictures and
 * GroupField choose unless they leave an explicitly set path in place.
 */
using System;
using System.Data;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Windows.Forms;

namespace TelreRo.HomeManager.BL
{
	public class ReportGenerator
	{
		private DataSet	reportdata;
		private GroupBy groupfield;
		private bool	includepictures;
		private string	translationfilepath;

		private string	temppath;
		private	string	filename;
		
		public ReportGenerator()
		{
			// Defaults to the user's temp folder; callers read TempPath afterwards to find
			// report.htm.
			this.temppath = Path.GetTempPath() ;
		}

		private void generateDataFile()
		{
			filename = temppath + "\\data.xml" ;
			ReportData.WriteXml(filename, XmlWriteMode.WriteSchema) ;
		}

		private void generateHtmlFile()
		{
			XslTransform myXslTrans	= new XslTransform();
			
			try
			{
				myXslTrans.Load(TranslationFilePath);

				myXslTrans.Transform(this.filename, temppath + "\\report.htm", null);
			}
			catch (Exception)
			{
				throw ;
			}
			catch
			{
				throw;
			}
		}

		
		public DataSet ReportData 
		{
			get { return this.reportdata; }
			set { this.reportdata = value; }
		}

		public void OutputReport()
		{
			this.generateDataFile();
			this.generateHtmlFile();
		}
		
		public bool IncludePictures
		{
			get { return this.includepictures ;	}
			set
			{ this.includepictures = value ; }
		}

		public GroupBy GroupField
		{
			get { return this.groupfield ; }
			set
			{ 
				this.groupfield = value ; 
			}
		}

		public string TempPath
		{
			get { return this.temppath ; }
			set { this.temppath = value ;}
		}

		public string TranslationFilePath
		{
			get
			{
				// Category and Location, with or without pictures, pick one of four stylesheets in
				// the application's startup folder. Any other GroupField value keeps whatever path
				// was set or chosen before.
				if (this.IncludePictures)
				{
					switch (this.GroupField)
					{
						case GroupBy.Category :
							this.translationfilepath = Application.StartupPath + "\\categorywithpicture.xslt"  ;
							break ;
						case GroupBy.Location :
							this.translationfilepath = Application.StartupPath + "\\locationwithpicture.xslt"  ;
							break ;
						default:
							break ;
					}
				} 
				else
				{
					switch (this.GroupField)
					{
						case GroupBy.Category :
							this.translationfilepath = Application.StartupPath + "\\category.xslt"  ;
							break ;
						case GroupBy.Location :
							this.translationfilepath = Application.StartupPath + "\\location.xslt"  ;
							break ;
					}
				}
				return this.translationfilepath ;
			}
			set
			{
				this.translationfilepath = value ;
			}
		}
	}
}

/*
 * Backs up to a fixed file in the temp folder and then mails that file as an attachment to the
 * first address in EmailDestination. Execute runs the zip step first, and if it throws, no mail is
 * sent. The SMTP server comes from the SmtpServer application setting. Send errors are written to
 * the console and rethrown, and MailSent fires in the finally block whether or not the send
 * succeeded.
 */
using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using System.Web.Mail;

namespace TelreRo.HomeManager.BL
{
	public class TaskBackupToEmail : TaskBackup
	{
		private ArrayList emaildestination ;
		
		public TaskBackupToEmail()
		{
			this.Destination.Add(Path.GetTempPath() + "HomeManagerBackup.hbk") ;
			this.emaildestination = new ArrayList() ;
		}

		public event EventHandler MailSent ;

		public override void Execute()
		{
			base.Execute();
			SendEmail () ;
		}

		public ArrayList EmailDestination
		{ get { return this.emaildestination ; }	}		

		private void SendEmail()
		{
			MailMessage message = new  MailMessage ();
			MailAttachment attachment = new MailAttachment(this.Destination[0].ToString());
			
			// EmailDestination must hold at least one address; the recipient is also set as the
			// Reply-To header.
			message.To		= this.EmailDestination[0].ToString() ;
			message.From	= "Home Manager<HomeManager@telrero.example>" ;
			message.Subject = "Home Manager Backup" ;
			message.Body	= "Your Home Manager backup file is attached." ;

			message.Headers.Add("Reply-To",message.To);
			message.Attachments.Add(attachment);

			try
			{
				SmtpMail.SmtpServer = System.Configuration.ConfigurationManager.AppSettings["SmtpServer"];
				SmtpMail.Send(message);

				Console.WriteLine ("Sent message to: " + this.EmailDestination[0] );
			}
			catch(System.Web.HttpException ex)
			{
				Console.WriteLine("{0}", ex.Message );
				Console.WriteLine("Here is the full error message output" );
				Console.Write("{0}", ex.ToString() ) ;				
				throw;
			}
			catch(System.Exception ex)
			{
				Console.WriteLine("Unknown Exception occurred {0}", ex.Message );
				Console.WriteLine("Here is the Full Message output");
				Console.WriteLine("{0}", ex.ToString() );
				throw;
			}
			catch
			{
				throw;
			}
			finally
			{
				if (null != MailSent)
				{
					MailSent (this, null) ;
				}
			}
		}
	}
}

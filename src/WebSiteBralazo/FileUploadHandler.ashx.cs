/*
 * Handles a form post that may carry files. Each uploaded .doc, .docx or .pdf is saved under ~/cv.
 * The form fields are then formatted into a plain-text mail and sent to the address and SMTP host
 * read from app settings, with the last saved file attached. The finally block disposes the
 * message and deletes that file. The plain-text reply joins the send result with any file-type
 * notice.
 */
using System;
using System.Configuration;
using System.Web;
using System.Net.Mail;
using System.IO;

namespace WebSiteBralazo
{
    public class FileUploadHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            string sFilePath = "";
            string sMensaje = "";

            if (context.Request.Files.Count > 0)
            {
                HttpFileCollection files = context.Request.Files;

                for (int i = 0; i < files.Count; i++)
                {
                    HttpPostedFile file = files[i];
                    // Path.GetExtension keeps the dot and the == comparison is ordinal, so
                    // "cv.PDF" goes to the else branch while "cv.pdf" is saved.
                    if ((Path.GetExtension(file.FileName) == ".doc") || (Path.GetExtension(file.FileName) == ".docx") || (Path.GetExtension(file.FileName) == ".pdf"))
                    {
                        // sFilePath is overwritten for each accepted file, so after the loop it
                        // names only the last one, which is the file attached and deleted below;
                        // the client path is cut to its bare file name first.
                        sFilePath = context.Server.MapPath("~/cv/" + Path.GetFileName(file.FileName));
                        file.SaveAs(sFilePath);
                    }
                    else
                    {
                        // The notice is set once and never cleared, so a single rejected file
                        // among accepted ones still adds it to the reply.
                        sMensaje = "No se adjunto el archivo, ya que no es un tipo permitido.";
                        continue;
                    }

                }
            }

            string parametro1 = context.Request.Form["parametro1"];
            string parametro2 = context.Request.Form["parametro2"];
            string parametro3 = context.Request.Form["parametro3"];
            string parametro4 = context.Request.Form["parametro4"];
            string parametro5 = ConfigurationManager.AppSettings["correoDestino"];
            string parametro6 = ConfigurationManager.AppSettings["servidorSmtp"];
            string parametro7 = context.Request.Form["parametro7"];
            string parametro8 = context.Request.Form["parametro8"];

            string mensaje = "";

            string asunto = "Forma Bolsa de trabajo Bralazo";

            mensaje = string.Format("Nombre: {0}\n\n Email: {1}\n\n Teléfono: {2}\n\n Ciudad: {3} \n\n Área de interés: {4} \n\n Resumen de experiencia: {5}", parametro1, parametro2, parametro3, parametro4, parametro7, parametro8);

            // correo de mensaje.
            MailMessage objeto_mail = new MailMessage();
            try
            {
                // parametro2 is the sender's email field; an empty or malformed value makes
                // MailAddress throw, which lands in the catch and yields an ERROR reply.
                objeto_mail.From = new MailAddress(parametro2);
                objeto_mail.To.Add(parametro5);
                objeto_mail.Subject = asunto;
                objeto_mail.Body = mensaje;
                objeto_mail.IsBodyHtml = false;
                objeto_mail.Priority = MailPriority.Normal;

                // Archivos adjuntos en la sesion
                if (!String.IsNullOrEmpty(sFilePath))
                {
                    System.Net.Mail.Attachment oAttachment = new System.Net.Mail.Attachment(sFilePath, System.Net.Mime.MediaTypeNames.Application.Octet);

                    // * Add the Creation, Modification, and Read dates to the attachment.
                    System.Net.Mime.ContentDisposition disposition = oAttachment.ContentDisposition;
                    disposition.CreationDate = File.GetCreationTime(sFilePath);
                    disposition.ModificationDate = File.GetLastWriteTime(sFilePath);
                    disposition.ReadDate = File.GetLastAccessTime(sFilePath);

                    objeto_mail.Attachments.Add(oAttachment);
                }

                SmtpClient clienteSMTP = new SmtpClient();
                clienteSMTP.Host = parametro6;
                clienteSMTP.Send(objeto_mail);
                mensaje = "Mensaje enviado satisfactoriamente.\n Gracias por contactarnos.";
            }
            catch (Exception ex)
            {
                mensaje = "ERROR: " + ex.Message;
            }
            finally
            {
                // eliminación segura ----- 
                objeto_mail.Dispose();

                // Disposing the message first also disposes its attachment, which releases the
                // open file so the delete can succeed; with no accepted file sFilePath is empty
                // and File.Exists returns false.
                if (File.Exists(sFilePath))
                    File.Delete(sFilePath);
            }
            context.Response.ContentType = "text/plain";
            context.Response.Write(string.Format("{0} {1}", mensaje, sMensaje));
        }

        public bool IsReusable
        {
            get { return false; }
        }
    }
}

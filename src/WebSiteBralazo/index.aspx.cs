/*
 * Page code behind three static page methods that client script calls with string arguments.
 * EnviarCorreo formats one of two contact forms into a plain-text mail and sends it through the
 * SMTP host in app settings. EnviarCorreoBoletin records a subscriber line in a text file under
 * ~/productos. CalculaCarga parses building data, takes table values and coefficients from Datos,
 * computes four totals with and without insulation, turns them into percentages in a
 * CargasTermicas and returns that as JSON.
 */
using System;
using System.Configuration;
using System.Net.Mail;
using System.IO;
using System.Web.Services;
using Newtonsoft.Json;
using WebSiteBralazo.Models;

namespace WebSiteBralazo
{
    public partial class index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// As a WebMethod on a static page method it can be called from page script; what each
        /// parametro means depends on the form named in parametro8.
        /// </summary>
        [WebMethod]
        public static string EnviarCorreo(string parametro1, string parametro2, string parametro3
                            , string parametro4, string parametro5, string parametro6, string parametro7, string parametro8)
        {
            string mensaje = "";

            string cuerpo = "";
            string asunto = "";
            string From = "";

            // Only "general" and "transparencia" are handled; any other value leaves From empty,
            // so new MailAddress below throws before the try and the exception reaches the caller
            // instead of an ERROR string.
            switch (parametro8)
            {
                case "general":
                    asunto = "Forma de Contacto I Bralazo";
                
                    // The comments line is added only when text was sent; otherwise the last
                    // placeholder stays empty.
                    if (!String.IsNullOrEmpty(parametro7))
                        cuerpo = string.Format("Comentarios: {0}", parametro7);
                
                    // In this form parametro4 is the email and parametro3 the phone, so the format
                    // arguments are not in numeric order.
                    From = parametro4;
                    mensaje = string.Format("Nombre: {0}\n\n Apellido: {1}\n\n Email: {2}\n\n Teléfono: {3} \n\n {4}", parametro1, parametro2, parametro4, parametro3, cuerpo);
                
                    break;
                
                case "transparencia":
                    // Here parametro2 is the email and parametro3 fills the Plaza line.
                    From = parametro2;
                    asunto = "Forma de Contacto II Bralazo";
                    mensaje = string.Format("Nombre: {0}\n\n Plaza: {1}\n\n Email: {2}\n\n Comentarios: {3}", parametro1, parametro3, parametro2, parametro7);
                    break;
            }

            // correo de mensaje.
            MailMessage objeto_mail = new MailMessage();
            objeto_mail.From = new MailAddress(From);
            objeto_mail.To.Add(ConfigurationManager.AppSettings["correoDestino"]);
            objeto_mail.Subject = asunto;
            objeto_mail.Body = mensaje;
            //lectura de las posibles etiquetas HTML que se pueden colocar en el texto del mensaje
            objeto_mail.IsBodyHtml = false;
            //Segun la importancia del mensaje se muestra con prioridad Alta, Normal, Baja
            objeto_mail.Priority = MailPriority.Normal;

            SmtpClient clienteSMTP = new SmtpClient();
            clienteSMTP.Host = ConfigurationManager.AppSettings["servidorSmtp"];

            // Only the send is guarded; errors raised while building the message above are not
            // caught here.
            try
            {
                clienteSMTP.Send(objeto_mail);
                mensaje = "Mensaje enviado satisfactoriamente.\n Gracias por contactarnos.";
            }
            catch (Exception ex)
            {
                mensaje = "ERROR: " + ex.Message;
            }
            //eliminación segura ----- 
            objeto_mail.Dispose();
            // The message is disposed whether or not the send failed, because the catch swallows
            // the exception; mensaje holds either the thanks text or the error.
            return mensaje;

        }

        /// <summary>
        /// Sends no mail: it stores parametro1 and parametro2 as a tab-separated line in a text
        /// file and skips the write when a line already starts with parametro1 followed by a tab. A
        /// duplicate still gets the success reply; any IO or path error gets the fixed error reply.
        /// </summary>
        [WebMethod]
        public static string EnviarCorreoBoletin(string parametro1, string parametro2)
        {
            string mensaje = "";

            try
            {

                string ruta_datos = Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/productos"), "_14789_C.txt");

                Boolean repetido = false;
                if (!File.Exists(ruta_datos))
                {
                    using (StreamWriter sw = File.CreateText(ruta_datos))
                    {
                        // Each written line puts a space after each tab, but the check below needs
                        // only the first field and its tab, so lines match on an exact,
                        // case-sensitive first field.
                        sw.WriteLine(parametro1 + "\t " + parametro2 + "\t No teléfono\t No ciudad");
                    }
                }
                else
                {
                    // The using block closes the reader before AppendText reopens the file for
                    // writing.
                    using (StreamReader sr = new StreamReader(ruta_datos))
                    {
                        String row = "";

                        while ((row = sr.ReadLine()) != null)
                        {
                            if (row.StartsWith(parametro1 + "\t"))
                            {
                                repetido = true;
                                break;
                            }

                        }
                    }

                    if (!repetido)
                    {
                        using (StreamWriter sw = File.AppendText(ruta_datos))
                        {
                            sw.WriteLine(parametro1 + "\t " + parametro2 + "\t No teléfono\t No ciudad");
                        }
                    }
                }
                mensaje = "Mensaje enviado satisfactoriamente.\n Gracias por suscribirte.";
            }
            catch (Exception)
            {
                mensaje = "ERROR: No se quedó registrado su correo electrónico. Intente mas tarde." ;
            }

            return mensaje;

        }

        /// <summary>
        /// Every argument arrives as text and is parsed with Convert under the current culture, so
        /// a non-numeric value throws FormatException and the call fails without a JSON result.
        /// </summary>
        [WebMethod]
        public static string CalculaCarga(string sGrados, string sTdiaria, string sMaterialTecho, string sOrientacion, string sFactor, string sAncho, string sLargo, string sNivel
                                         , string sVentanasNorte, string sVentanasSur, string sVentanasEste, string sVentanasOeste
                                         , string sPuertasNorte, string sPuertasSur, string sPuertasEste, string sPuertasOeste, string sMaterialMuro, string sLatitud)
        {
            CargasTermicas result = new CargasTermicas();
            Datos dDatos = new Datos();

            // SOMBRA
            double dV = 0.91;
            // TRASMITANCIA
            double dU = 1.44;
            // TRASLADO DE CALOR
            double dTC = 1.89;

            double A = Convert.ToDouble(sAncho), L = Convert.ToDouble(sLargo), dLatitud = Convert.ToDouble(sLatitud);
            int iGrados = Convert.ToInt32(sGrados), iMaterialTecho = Convert.ToInt32(sMaterialTecho);
            int iOrientacion = Convert.ToInt32(sOrientacion);
            double dFactor = Convert.ToDouble(sFactor);
            int iNivel = Convert.ToInt32(sNivel);
            int iVNorte = Convert.ToInt32(sVentanasNorte), iVSur = Convert.ToInt32(sVentanasSur), iVEste = Convert.ToInt32(sVentanasEste), iVOeste = Convert.ToInt32(sVentanasOeste);
            int iPNorte = Convert.ToInt32(sPuertasNorte), iPSur = Convert.ToInt32(sPuertasSur), iPEste = Convert.ToInt32(sPuertasEste), iPOeste = Convert.ToInt32(sPuertasOeste);
            int iMaterialMuro = Convert.ToInt32(sMaterialMuro);

            #region Ventanas
            // Window area is a fixed 1.44 per window times the count, and the load multiplies it
            // by the table value for that side. With latitude 40, 2 north windows at 35 give 2.88
            // × 73 = 210.24.
            double dVNorteArea = dU * iVNorte;
            double dVNorteGLF = dDatos.ventana_GLF(iGrados, 0, dLatitud);// VENTANA NORTE
            double dVNorte = dVNorteArea * dVNorteGLF;

            double dVSurArea = dU * iVSur;
            double dVSurGLF = dDatos.ventana_GLF(iGrados, 1, dLatitud);
            double dVSur = dVSurArea * dVSurGLF;

            double dVEsteArea = dU * iVEste;
            double dVEsteGLF = dDatos.ventana_GLF(iGrados, 2, dLatitud);
            double dVEste = dVEsteArea * dVEsteGLF;

            double dVOesteArea = dU * iVOeste;
            // The west load reuses the east table value from row 2.
            double dVOeste = dVOesteArea * dVEsteGLF;
            #endregion

            #region Puertas
            double dPNorteCLTD = dDatos.Puertas_CLTD(iGrados, 0, sTdiaria);
            double dPNorteCSF = dV;
            // Door area is 1.89 per door; door load is area × table value × 0.91.
            double dPNorteArea = dTC * iPNorte;
            double dPNorte = dPNorteArea * dPNorteCLTD * dPNorteCSF;

            double dPSurCLTD = dDatos.Puertas_CLTD(iGrados, 1, sTdiaria);
            double dPSurCSF = dV;
            double dPSurArea = dTC * iPSur;
            double dPSur = dPSurArea * dPSurCLTD * dPSurCSF;

            double dPEsteCLTD = dDatos.Puertas_CLTD(iGrados, 2, sTdiaria);
            double dPEsteCSF = dV;

            double dPEsteArea = dTC * iPEste;
            double dPEste = dPEsteArea * dPEsteCLTD * dPEsteCSF;

            // West doors read row 2, the same row as east.
            double dPOesteCLTD = dDatos.Puertas_CLTD(iGrados, 2, sTdiaria);
            double dPOesteCSF = dV;
            double dPOesteArea = dTC * iPOeste;
            double dPOeste = dPOesteArea * dPOesteCLTD * dPOesteCSF;
            #endregion

            #region Camara en muros.
            double dMuroNorteAreaNeta = 0.0, dMuroNorteDTRM = 0.0, dMuroNorteUw = 0.0;
            // Orientation 0 or 1 puts width A on the north and south walls and length L on east
            // and west; any other value swaps them.
            if (iOrientacion == 0 || iOrientacion == 1)
            {
                // Wall height is 3.0 per level. Example: A = 10, one level, 2 north windows and 1
                // north door give 30 − 2.88 − 1.89 = 25.23; many openings can make this negative.
                dMuroNorteAreaNeta = A * 3.0 * iNivel - dVNorteArea - dPNorteArea;
            }else
            {
                dMuroNorteAreaNeta = L * 3.0 * iNivel - dVNorteArea - dPNorteArea;
            }

            // Each wall reuses the door table value of its own side.
            dMuroNorteDTRM = dPNorteCLTD;
            // The insulated wall coefficient is computed once and shared by all four sides.
            dMuroNorteUw = dDatos.muro_U(iMaterialMuro, true);
            double dMuroNorte = dMuroNorteAreaNeta * dMuroNorteDTRM * dMuroNorteUw;

            double dMuroSurAreaNeta = 0.0, dMuroSurDTRM = 0.0, dMuroSurUw = 0.0;
            if (iOrientacion == 0 || iOrientacion == 1)
            {
                dMuroSurAreaNeta = A * 3.0 * iNivel - dVSurArea - dPSurArea;
            }else
            {
                dMuroSurAreaNeta = L * 3.0 * iNivel - dVSurArea - dPSurArea;
            }

            dMuroSurDTRM = dPSurCLTD;
            dMuroSurUw = dMuroNorteUw;
            double dMuroSur = dMuroSurAreaNeta * dMuroSurDTRM * dMuroSurUw;

            double dMuroEsteAreaNeta = 0.0, dMuroEsteDTRM = 0.0, dMuroEsteUw = 0.0;
            if (iOrientacion == 0 || iOrientacion == 1)
            {
                dMuroEsteAreaNeta = L * 3.0 * iNivel - dVEsteArea - dPEsteArea;
            }else
            {
                dMuroEsteAreaNeta = A * 3.0 * iNivel - dVEsteArea - dPEsteArea;
            }

            dMuroEsteDTRM = dPEsteCLTD;
            dMuroEsteUw = dMuroNorteUw;
            double dMuroEste = dMuroEsteAreaNeta * dMuroEsteDTRM * dMuroEsteUw;

            double dMuroOesteAreaNeta = 0.0, dMuroOesteDTRM = 0.0, dMuroOesteUw = 0.0;
            if (iOrientacion == 0 || iOrientacion == 1)
            {
                dMuroOesteAreaNeta = L * 3.0 * iNivel - dVOesteArea - dPOesteArea;
            }else
            {
                dMuroOesteAreaNeta = A * 3.0 * iNivel - dVOesteArea - dPOesteArea;
            }

            dMuroOesteDTRM = dPOesteCLTD;
            dMuroOesteUw = dMuroNorteUw;
            double dMuroOeste = dMuroOesteAreaNeta * dMuroOesteDTRM * dMuroOesteUw;
            #endregion

            #region Camara en techos y pisos
            // Roof and floor both use the plan area L × A, which does not depend on iNivel.
            double dArea = L * A;
            double dTechoDTRm = dDatos.Techos(iGrados, sTdiaria);
            double dTechoUt = dDatos.TechoU(iMaterialTecho, true);
            double dTecho = dArea * dTechoDTRm * dTechoUt;
            double dPisoA = dArea;
            double dPisoDTRM = dDatos.Pisos(iGrados, sTdiaria);
            double dPisoUf = 1.073879432; //Segun CENTRO DE INVESTIGACIÓN EN MATERIALES AVANZADOS, S. C. 2009
            double dPiso = dPisoA * dPisoDTRM * dPisoUf;
            #endregion

            #region Muros/Techos 1
            double dVenDiferencia = dVNorte + dVSur + dVEste + dVOeste;

            double dPuertas = dPNorte + dPSur + dPEste + dPOeste;

            double dMuro = dMuroNorte + dMuroSur + dMuroEste + dMuroOeste;

            double dTechoPiso = dTecho + dPiso;

            // Total with insulated walls and roof, rounded to 2 decimals.
            result.dMuroTecho = Math.Round((dVenDiferencia + dPuertas + dMuro + dTechoPiso), 2);
            #endregion

            #region Muros 2
            // Uninsulated wall coefficient; combined below with the insulated roof, so
            // result.dTecho holds the total with only the roof insulated.
            double dMuroNoUw = dDatos.muro_U(iMaterialMuro, false);
            
            double dMuroNorte2 = dMuroNorteAreaNeta * dMuroNorteDTRM * dMuroNoUw;
            
            double dMuroSur2 = dMuroSurAreaNeta * dMuroSurDTRM * dMuroNoUw;
            
            double dMuroEste2 = dMuroEsteAreaNeta * dMuroEsteDTRM * dMuroNoUw;
            
            double dMuroOeste2 = dMuroOesteAreaNeta * dMuroOesteDTRM * dMuroNoUw;
            
            double dMuro2 = dMuroNorte2 + dMuroSur2 + dMuroEste2 + dMuroOeste2;
            
            double dTechoPiso2 = dTecho + dPiso;

            double dTodoMuro = dVenDiferencia + dPuertas + dMuro2 + dTechoPiso2;

            result.dTecho = Math.Round(dTodoMuro, 2);
            #endregion

            #region Techo 3
            double dTechoNoUt = dDatos.TechoU(iMaterialTecho, false);
            double dTecho3 = dArea * dTechoDTRm * dTechoNoUt;

            // Insulated walls with an uninsulated roof, stored in result.dMuro.
            double dMuro3 = dVenDiferencia + dPuertas + dMuro + (dTecho3 + dPiso);
            result.dMuro = Math.Round(dMuro3, 2);
            #endregion

            #region SinAislamiento
            // Neither walls nor roof insulated: the base that every percentage below is measured
            // against.
            double dSinAislamiento = dVenDiferencia + dPuertas + dMuro2 + (dTecho3 + dPiso);

            result.dNoAislamiento = Math.Round(dSinAislamiento, 2);
            #endregion

            #region Porcentajes

            // Each total becomes a percent reduction: (base − total) / base, rounded to 4
            // decimals, times 100; base 1000 and total 700 give 30. A zero base gives NaN rather
            // than an exception, and each Ahorro value is half of its percent.
            result.dMuro = Math.Round(((result.dNoAislamiento - result.dMuro) / result.dNoAislamiento), 4) * 100;
            result.dMuroAhorro = (result.dMuro / 2);

            result.dMuroTecho = Math.Round(((result.dNoAislamiento - result.dMuroTecho) / result.dNoAislamiento), 4) * 100;
            result.dMuroTechoAhorro = (result.dMuroTecho / 2);

            result.dTecho = Math.Round(((result.dNoAislamiento - result.dTecho) / result.dNoAislamiento), 4) * 100;
            result.dTechoAhorro = (result.dTecho / 2);

            // ToString uses the current culture, so the decimal separator in these strings follows
            // the server settings.
            result.sMuroPorcentaje = "-" + result.dMuro.ToString() + "%";
            result.sMuroPorcen2 = result.dMuroAhorro.ToString() + "%";

            result.sMuroTechoPorcentaje = "-" + result.dMuroTecho.ToString() + "%";
            result.sMuroTechoPorcen2 = result.dMuroTechoAhorro.ToString() + "%";

            result.sTechoPorcentaje = "-" + result.dTecho.ToString() + "%";
            result.sTechoPorcen2 = result.dTechoAhorro.ToString() + "%";

            // Fifty minus the halved walls-and-roof reduction; a 30 percent reduction halves to 15
            // and gives "35%".
            result.sDiferenciaPorcen = (50 - result.dMuroTechoAhorro).ToString() + "%";

            #endregion


            // Json.NET writes every public property, so the client receives the percent values as
            // numbers, the unchanged dNoAislamiento total and the formatted strings.
            return JsonConvert.SerializeObject(result);
        }
    }
}

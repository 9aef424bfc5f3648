/*
 * Lookup and formula methods used by CalculaCarga. Each call either builds a small DataTable of
 * fixed values and reads one cell, or sums layer resistances into a coefficient. Temperature
 * arguments pick a column by its text, so only 29, 32, 35, 38, 41 and 43 exist, and the letter
 * suffix further limits the valid keys. Orientation arguments pick a row from 0 to 2. An absent
 * column throws ArgumentException and an out-of-range row throws IndexOutOfRangeException, and
 * neither is handled here.
 */
using System;
using System.Web;
using System.Data;

namespace WebSiteBralazo.Models
{
    public class Datos
    {
        public int MyProperty { get; set; }

        /// <summary>
        /// Reads the value for the orientation row and temperature column, then scales it linearly
        /// by latitude: 40 leaves it unchanged and each 8 degrees moves it by 30 percent. Example:
        /// 35, row 1, latitude 32 gives 104 × (1 + 0.3 × −8 / 8) = 104 × 0.7 = 72.8.
        /// </summary>
        public double ventana_GLF(int iGrados, int iOrientación, double dLatitud)
        {
            // The table is rebuilt on every call; the row index is the orientation argument and
            // the column name is the temperature converted to text.
            DataTable dtGLF = new DataTable("persianas")
            {
                Columns = {
                    { "29", typeof(int) },
                    { "32", typeof(int) },
                    { "35", typeof(int) },
                    { "38", typeof(int) },
                    { "41", typeof(int) },
                    { "43", typeof(int) }
               }
            };
            DataRow drGLF = dtGLF.NewRow();
            drGLF["29"] = 57;
            drGLF["32"] = 60;
            drGLF["35"] = 73;
            drGLF["38"] = 85;
            drGLF["41"] = 91;
            drGLF["43"] = 104;

            dtGLF.Rows.Add(drGLF);

            drGLF = dtGLF.NewRow();
            drGLF["29"] = 85;
            drGLF["32"] = 88;
            drGLF["35"] = 104;
            drGLF["38"] = 117;
            drGLF["41"] = 120;
            drGLF["43"] = 132;

            dtGLF.Rows.Add(drGLF);

            drGLF = dtGLF.NewRow();
            drGLF["29"] = 142;
            drGLF["32"] = 145;
            drGLF["35"] = 158;
            drGLF["38"] = 170;
            drGLF["41"] = 173;
            drGLF["43"] = 186;

            dtGLF.Rows.Add(drGLF);

            return Convert.ToDouble(dtGLF.Rows[iOrientación][Convert.ToString(iGrados)]) * (1 + 0.3 * (dLatitud - 40) / 8);

        }

        /// <summary>
        /// Builds a key such as "32-M" from the temperature and the letter, then reads it from the
        /// orientation row. Only twelve keys exist, so pairs like "29-H" or "38-L" throw; 32, row
        /// 2, "H" returns 7.
        /// </summary>
        public int Puertas_CLTD(int iGrados, int iOrientacion, string sTDiaria)
        {
            DataTable dtCLTD = new DataTable
            {
                Columns = {
                    { "29-L", typeof(int) },
                    { "29-M", typeof(int) },
                    { "32-L", typeof(int) },
                    { "32-M", typeof(int) },
                    { "32-H", typeof(int) },
                    { "35-L", typeof(int) },
                    { "35-M", typeof(int) },
                    { "35-H", typeof(int) },
                    { "38-M", typeof(int) },
                    { "38-H", typeof(int) },
                    { "41-M", typeof(int) },
                    { "43-H", typeof(int) }
                }
            };
            DataRow drCLTD = dtCLTD.NewRow();
            drCLTD["29-L"] = 4;
            drCLTD["29-M"] = 2;
            drCLTD["32-L"] = 7;
            drCLTD["32-M"] = 4;
            drCLTD["32-H"] = 2;
            drCLTD["35-L"] = 10;
            drCLTD["35-M"] = 7;
            drCLTD["35-H"] = 4;
            drCLTD["38-M"] = 10;
            drCLTD["38-H"] = 7;
            drCLTD["41-M"] = 10;
            drCLTD["43-H"] = 13;

            dtCLTD.Rows.Add(drCLTD);

            drCLTD = dtCLTD.NewRow();
            drCLTD["29-L"] = 6;
            drCLTD["29-M"] = 3;
            drCLTD["32-L"] = 9;
            drCLTD["32-M"] = 6;
            drCLTD["32-H"] = 3;
            drCLTD["35-L"] = 12;
            drCLTD["35-M"] = 9;
            drCLTD["35-H"] = 6;
            drCLTD["38-M"] = 12;
            drCLTD["38-H"] = 9;
            drCLTD["41-M"] = 12;
            drCLTD["43-H"] = 14;

            dtCLTD.Rows.Add(drCLTD);

            drCLTD = dtCLTD.NewRow();
            drCLTD["29-L"] = 10;
            drCLTD["29-M"] = 7;
            drCLTD["32-L"] = 12;
            drCLTD["32-M"] = 10;
            drCLTD["32-H"] = 7;
            drCLTD["35-L"] = 16;
            drCLTD["35-M"] = 13;
            drCLTD["35-H"] = 10;
            drCLTD["38-M"] = 16;
            drCLTD["38-H"] = 13;
            drCLTD["41-M"] = 16;
            drCLTD["43-H"] = 18;

            dtCLTD.Rows.Add(drCLTD);

            string indice = Convert.ToString(iGrados) + "-" + sTDiaria;

            return Convert.ToInt32(dtCLTD.Rows[iOrientacion][indice]);

        }

        /// <summary>
        /// Returns 1 / Rt, where Rt adds fixed surface and plaster resistances, the insulation
        /// resistance when bAislante is true, and espesor / k of the chosen material row.
        /// </summary>
        public double muro_U(int iMaterial, Boolean bAislante)
        {
            double Rp1 = 0.044;
            double Ra=0, Rm=0, Rp2=0, Rp3=0;

            // Materiales
            DataTable dtRegistros = new DataTable();
            dtRegistros.Columns.Add("espesor", typeof(double));
            dtRegistros.Columns.Add("k", typeof(double));
            
            DataRow dRrow = dtRegistros.NewRow();
            dRrow["espesor"] = 0.12;
            dRrow["k"] = 0.9610;
            dtRegistros.Rows.Add(dRrow);

            dRrow = dtRegistros.NewRow();
            dRrow["espesor"] = 0.14;
            dRrow["k"] = 0.7207;
            dtRegistros.Rows.Add(dRrow);

            dRrow = dtRegistros.NewRow();
            // espesor y conductividad de ladrillo
            dRrow["espesor"] = 0.126;
            dRrow["k"] = 0.0728481947542556;
            dtRegistros.Rows.Add(dRrow);

            // yeso Rt=Lt/k 
            // Lt= = 0.0044m
            // k = 0.1270961147
            // Rt = 0.03468849673
            double Ryeso= 0.034688497;

            if (bAislante)
            {
                // Added to Rt only when bAislante is true; false leaves Ra at 0, which is how
                // CalculaCarga gets its uninsulated wall coefficient.
                Ra = 1.351351351;
            }
            else
            {
                Ra = 0;
            }

            // Worked value for row 0: Rm = 0.12 / 0.961 ≈ 0.1249, giving Rt ≈ 1.7836 and U ≈ 0.561
            // with insulation, or Rt ≈ 0.4323 and U ≈ 2.313 without it.
            Rm = Convert.ToDouble(dtRegistros.Rows[iMaterial]["espesor"]) / Convert.ToDouble(dtRegistros.Rows[iMaterial]["k"]);
            Rp2 = 0.108695652;
            Rp3 = 0.12;

            // Every term is positive, so Rt cannot be zero and the division below always has a
            // finite result.
            double dRt = Ryeso + Ra + Rm + Rp2 + Rp3 + Rp1;

            return (1 / dRt);

        }

        /// <summary>
        /// Reads the single row by a key such as "35-M", built as in Puertas_CLTD, so the same
        /// twelve keys are the only valid ones; "35-M" returns 26.
        /// </summary>
        public int Techos(int iTemperatura, string sTDiaria)
        {
            DataTable dtRow = new DataTable("techos")
            {
                Columns = {
                    {"29-L", typeof(int) },
                    {"29-M", typeof(int) },
                    {"32-L", typeof(int) },
                    {"32-M", typeof(int) },
                    {"32-H", typeof(int) },
                    {"35-L", typeof(int) },
                    {"35-M", typeof(int) },
                    {"35-H", typeof(int) },
                    {"38-M", typeof(int) },
                    {"38-H", typeof(int) },
                    {"41-M", typeof(int) },
                    {"43-H", typeof(int) }
                }
            };

            DataRow dr = dtRow.NewRow();
            dr["29-L"] = 23;
            dr["29-M"] = 21;
            dr["32-L"] = 26;
            dr["32-M"] = 23;
            dr["32-H"] = 21;
            dr["35-L"] = 28;
            dr["35-M"] = 26;
            dr["35-H"] = 23;
            dr["38-M"] = 28;
            dr["38-H"] = 26;
            dr["41-M"] = 28;
            dr["43-H"] = 31;

            dtRow.Rows.Add(dr);

            string indice = Convert.ToString(iTemperatura) + "-" + sTDiaria;

            // Rows[0] is the only row, so this value does not depend on orientation.
            return Convert.ToInt32(dtRow.Rows[0][indice]);
        }

        /// <summary>
        /// Same resistance sum as muro_U, but with no plaster term, an extra fixed Ro, a larger Rp3
        /// and its own three material rows. Row 1 without insulation: Rm = 0.16 / 0.3822 ≈ 0.4187,
        /// Rt ≈ 0.7340, U ≈ 1.362.
        /// </summary>
        public double TechoU(int iMaterial, Boolean bAislante)
        {

            double Rp1 = 0.044, Ra = 0, Rm, Rp2 = 0.108695652, Rp3 = 0.16;
            double Ro = 0.0026;

            if (bAislante)
            {
                Ra = 1.351351351;
            }
            else
            {
                Ra = 0;
            }

            double dRt;

            DataTable dtRegistros = new DataTable();
            dtRegistros.Columns.Add("espesor", typeof(double));
            dtRegistros.Columns.Add("k", typeof(double));

            DataRow dRrow = dtRegistros.NewRow();
            dRrow["espesor"] = 0.10;
            dRrow["k"] = 2.9000;
            dtRegistros.Rows.Add(dRrow);

            dRrow = dtRegistros.NewRow();
            dRrow["espesor"] = 0.16;
            dRrow["k"] = 0.382163934;
            dtRegistros.Rows.Add(dRrow);

            dRrow = dtRegistros.NewRow();            
            dRrow["espesor"] = 0.25;
            dRrow["k"] = 0.803751978;
            dtRegistros.Rows.Add(dRrow);


            // iMaterial must be 0 to 2; each row's espesor / k is that layer's resistance.
            Rm = Convert.ToDouble(dtRegistros.Rows[iMaterial]["espesor"]) / Convert.ToDouble(dtRegistros.Rows[iMaterial]["k"]);
           
            dRt = Rp1 + Ra + Ro + Rm + Rp2 + Rp3;
            return (1 / dRt);
        }

        /// <summary>
        /// Same key scheme and twelve valid keys as Techos, over a separate single row; "35-M"
        /// returns 7.
        /// </summary>
        public int Pisos(int iTemperatura, string sTDiaria)
        { 
            DataTable dtRow = new DataTable("pisos")
            {
                Columns = {
                    {"29-L", typeof(int) },
                    {"29-M", typeof(int) },
                    {"32-L", typeof(int) },
                    {"32-M", typeof(int) },
                    {"32-H", typeof(int) },
                    {"35-L", typeof(int) },
                    {"35-M", typeof(int) },
                    {"35-H", typeof(int) },
                    {"38-M", typeof(int) },
                    {"38-H", typeof(int) },
                    {"41-M", typeof(int) },
                    {"43-H", typeof(int) }
                }
            };

            DataRow dr = dtRow.NewRow();
            dr["29-L"] = 5;
            dr["29-M"] = 2;
            dr["32-L"] = 7;
            dr["32-M"] = 5;
            dr["32-H"] = 2;
            dr["35-L"] = 8;
            dr["35-M"] = 7;
            dr["35-H"] = 5;
            dr["38-M"] = 8;
            dr["38-H"] = 7;
            dr["41-M"] = 8;
            dr["43-H"] = 11;

            dtRow.Rows.Add(dr);

            string indice = Convert.ToString(iTemperatura) + "-" + sTDiaria;

            return Convert.ToInt32(dtRow.Rows[0][indice]);
        }

    }
}

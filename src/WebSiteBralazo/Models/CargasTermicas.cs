/*
 * Carries the results of CalculaCarga back to the page, serialized as JSON.
 */
using System.Web;

namespace WebSiteBralazo.Models
{
    class CargasTermicas
    {
        /// <summary>
        /// This, dTecho and dMuro first hold rounded totals, then are overwritten with percent
        /// reductions against dNoAislamiento; each Ahorro field holds half of its percent.
        /// </summary>
        public double dMuroTecho { get; set; }
        public double dTecho { get; set; }
        public double dMuro { get; set; }
        public double dNoAislamiento { get; set; }

        public double dMuroTechoAhorro { get; set; }
        public double dTechoAhorro { get; set; }
        public double dMuroAhorro { get; set; }

        public string sMuroTechoPorcentaje { get; set; }
        public string sTechoPorcentaje { get; set; }
        public string sMuroPorcentaje { get; set; }

        public string sMuroTechoPorcen2 { get; set; }
        public string sTechoPorcen2 { get; set; }
        public string sMuroPorcen2 { get; set; }

        public string sDiferenciaPorcen { get; set; }
    }
}

/*
 * Declares an empty class in the models namespace, with no members.
 */
using System.Web;

namespace WebSiteBralazo.Models
{
    public class Models
    {
    }
}

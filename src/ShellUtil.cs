/*
 * Declares ShellUtil, which has only a public parameterless constructor and no other members.
 */
namespace Shell.NET.Core
{
    using System.Security;
    using LR;
    using LR.IO;

    public class ShellUtil
    {
        // ============================================================
        // Construction
        // ============================================================
        /// <summary>
        /// constructor
        /// </summary>
        public ShellUtil()
        {
        }

    }

}

/*
 * Enumerates three states, None, Import and Export; None is the zero default.
 */
namespace Peldevex
{
    using SynoTec.Model.User;
    using SynoTec.Util;
    using SynoTec.View;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public enum ImpExpState
    {
        None,
        Import,
        Export
    }
}

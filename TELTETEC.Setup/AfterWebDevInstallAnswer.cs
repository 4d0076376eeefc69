/*
 * Defines three named answer values, where Close, as the first member, is the enum's zero default.
 */
using System.Windows.Forms;
using System.Web;

namespace TELTETEC
{
	public enum AfterWebDevInstallAnswer
	{
		Close,
		VisualStudio,
		Browse,
	}

}

/*
 * Defines two named answer values, where Cancel, as the first member, is the enum's zero default.
 */
using System.Windows.Forms;

namespace TELTETEC
{
	public enum NoWebDevInstallAnswer
	{
		Cancel,
		VisualStudio,
	}

}

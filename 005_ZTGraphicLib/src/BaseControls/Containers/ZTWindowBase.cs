/*
 * Window container type that inherits all its behaviour from ZTUserControlBase.
 */
namespace ZTGraphicLib.BaseControls.Containers
{
	public class ZTWindowBase : ZTGraphicLib.Controls.ZTUserControlBase
	{
		public ZTWindowBase() {
		}
	}
}

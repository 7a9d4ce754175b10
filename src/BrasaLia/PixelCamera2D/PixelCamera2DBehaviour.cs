/*
 * Names two fitting modes a 2D pixel camera can use.
 */
namespace BrasaLia.PixelCamera2D
{
	public enum PixelCamera2DBehaviour
	{
		BestPixelPerfectFit,
		ScaleToFit
	}
}

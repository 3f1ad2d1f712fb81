// Stand-in for Vectrosity's line drawing, which can't be had here: no line is drawn.
namespace Vectrosity
{
	public class VectorLine
	{
		public static void Destroy(ref VectorLine line)
		{
			line = null;
		}
	}
}

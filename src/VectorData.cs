/*
 * A float vector of fixed length with a score; the indexer reads and writes its entries.
 */
namespace SydaTia.Game
{
	public class VectorData
	{
		public float[] vectorRawData;

		public float vectorScore;

		public VectorData(int dimension)
		{
			vectorRawData = new float[dimension];
		}

		public float this[int index]
		{
			get { return vectorRawData[index]; }
			set { vectorRawData[index] = value; }
		}
	}
}

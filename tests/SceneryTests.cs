/*
 * Checks the two scenery pickers: ScenerySelectEngine.Query, which picks a scenery from a packed
 * item list with the fixed roll, and ScenerySelectVectorEngine, which scores two-axis source
 * vectors against a target. Pack turns item IDs into ItemPairs of count 1. Engine builds a vector
 * engine from per-axis weights, methods and source points, and Target makes the query point.
 */
using System.Collections.Generic;
using SydaTia.Game;
using Xunit;

namespace SydaTia.Game.Tests
{
	public class SceneryTests
	{
		private static List<ItemPair> Pack(params int[] itemIDs)
		{
			return new List<int>(itemIDs).ConvertAll(id => new ItemPair { itemID = id, count = 1 });
		}

		[Fact]
		public void Query_PicksBySummedDistanceWeightedAndFallsBackToAnyPlace()
		{
			int roll = 0;
			// The roll variable is read on each call, so changing it between queries changes the
			// next pick.
			TestGame.Reset((min, max) => roll);
			TestGame.Start();
			ScenerySelectEngine engine = ScenerySelectEngine.S;

			// One food item with roll 0 gives scenery 1.
			Assert.Equal(1, engine.Query(Pack(101)).id);
			// Budget 48 reaches distances 30 and 12 only, weighted 30 to 12.
			roll = 29;
			Assert.Equal(3, engine.Query(Pack(303, 302, 202, 102, 101)).id);
			roll = 30;
			Assert.Equal(2, engine.Query(Pack(303, 302, 202, 102, 101)).id);
			// Nothing in reach: a place of the map list.
			roll = 3;
			Assert.Equal(4, engine.Query(new List<ItemPair>()).id);
		}

		private static ScenerySelectVectorEngine Engine(float[] weight, int[] method, params float[][] sources)
		{
			ScenerySelectVectorEngine engine = new ScenerySelectVectorEngine(2);
			engine.SetDiamensionInfo(weight, method);
			foreach (float[] source in sources)
			{
				VectorData data = new VectorData(2);
				data[0] = source[0];
				data[1] = source[1];
				engine.AddSourceData(data);
			}
			return engine;
		}

		private static VectorData Target(float x, float y)
		{
			VectorData target = new VectorData(2);
			target[0] = x;
			target[1] = y;
			return target;
		}

		[Fact]
		public void VectorEngine_ReturnsTheBestTotalScore()
		{
			ScenerySelectVectorEngine engine = Engine(new[] { 1f, 0f },
				new[] { CalcualteMethod.PROBABILITY_ADD, CalcualteMethod.TRUNCATION },
				new[] { 40f, 1f }, new[] { 20f, 1f }, new[] { 10f, 1f });

			// Only axis 0 is weighted, and the winner has first value 10 rather than the exact
			// match 20; PROBABILITY_ADD cuts nothing, so all three sources stay in the results.
			Assert.Equal(10f, engine.Query(Target(20f, 20f))[0]);
			Assert.Equal(3, engine.GetResultDataList().Count);
			// An engine with no sources returns null.
			Assert.Null(new ScenerySelectVectorEngine(2).Query(Target(1f, 1f)));
		}

		[Fact]
		public void VectorEngine_TruncatesToTheBestThirdOfAWeightedAxis()
		{
			float[][] sources = {
				new[] { 10f, 9f }, new[] { 9f, 20f }, new[] { 5f, 10f },
				new[] { 20f, 10f }, new[] { 40f, 10f }, new[] { 100f, 10f } };
			ScenerySelectVectorEngine engine = Engine(new[] { 1f, 1f },
				new[] { CalcualteMethod.TRUNCATION, CalcualteMethod.PROBABILITY_ADD }, sources);

			// With TRUNCATION on weighted axis 0, only two of the six sources remain, and {5, 10}
			// scores best among them.
			VectorData best = engine.Query(Target(10f, 10f));

			Assert.Equal(new[] { 5f, 10f }, best.vectorRawData);
			Assert.Equal(2, engine.GetResultDataList().Count);

			// With weight 0 on the truncation axis nothing is cut: all six stay and {10, 9} wins.
			ScenerySelectVectorEngine unweighted = Engine(new[] { 0f, 1f },
				new[] { CalcualteMethod.TRUNCATION, CalcualteMethod.PROBABILITY_ADD }, sources);
			Assert.Equal(new[] { 10f, 9f }, unweighted.Query(Target(10f, 10f)).vectorRawData);
			Assert.Equal(6, unweighted.GetResultDataList().Count);
		}
	}
}

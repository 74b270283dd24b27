/*
 * Chooses where the frog travels. InitEngine must run before Query; it takes the scenery table and
 * prepares working lists. Query sums the distance of the packed items and draws a random scenery
 * among those close to that sum, weighted by distance. The filter helpers narrow sceneries by
 * distance, temperature, properties and direction taken from a VectorData.
 * ScenerySelectVectorEngine is a separate scorer: it ranks stored vectors against a target axis by
 * axis, adding weighted scores or cutting to the top 35%, and returns the best.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class ScenerySelectEngine : TMonoSingleton<ScenerySelectEngine>
	{
		private List<TDScenery> m_DataSource;
		private List<TDScenery> m_CacheData;
		private List<TDScenery> m_NearByScene;

		public ScenerySelectEngine()
		{
		}

		public void InitEngine()
		{
			m_DataSource = TDSceneryTable.dataList;
			// Sorting a copy leaves m_DataSource in table order, and Query depends on that order.
			m_NearByScene = new List<TDScenery>(m_DataSource);
			m_NearByScene.Sort(SortScenery);

			m_CacheData = new List<TDScenery>();
		}

		/// <summary>
		/// 查询目标场景
		/// </summary>
		/// <param name="takeItems">行囊物品列表.</param>
		/// <returns>返回该行囊所对应的目标场景.</returns>
		public TDScenery Query(List<ItemPair> takeItems)
		{
			// Candidates have a distance no greater than the items' total and more than a fifth of
			// it. Worked example: a total of 10 keeps distances 8 and 3, but drops 12 (too far)
			// and 2 (ratio 5).
			m_CacheData.Clear();
			float sumItemDistance = 0f;
			for(int i = 0; i < takeItems.Count; i++)
			{
				TDItem item = TDItemTable.GetData(takeItems[i].itemID);
				sumItemDistance += item.distance;
			}
			var sumSceneryDistance = 0;
			for(int i = m_DataSource.Count - 1; i >= 0; i--)
			{
				if(m_DataSource[i].distance <= sumItemDistance)
				{
					float overRate = sumItemDistance/m_DataSource[i].distance;
					if(overRate < 5f)
					{
						m_CacheData.Add(m_DataSource[i]);
						sumSceneryDistance += m_DataSource[i].distance;
					}
				}
			}
			// Candidates are walked in the order they were added, subtracting each distance from
			// the roll, so each is chosen in proportion to its distance. Example: candidates 8
			// then 3 sum to 11; rolls 0–7 pick 8 and rolls 8–10 pick 3. With no candidates the
			// loop finds nothing and a uniform pick is made.
			var random = RandomHelper.Range(0, sumSceneryDistance);
			for(int i = 0; i < m_CacheData.Count; ++i)
			{
				random -= m_CacheData[i].distance;
				if(random < 0)
				{
					return m_CacheData[i];
				}
			}
			//从地图列表中随机出来一个地点。
			return m_DataSource[RandomHelper.Range(0, m_DataSource.Count)];
		}

		private void OldCalculate(List<ItemPair> takeItems)
		{
			// Builds an eight-axis target by adding each item's attributes plus 1 per axis; axis 7
			// is fixed at 1. The result is passed to the filter chain.
			VectorData targetVector = new VectorData(TDScenery.PROP_DIMENSON);
			for(int i = 0; i < takeItems.Count; i++)
			{
				TDItem item = TDItemTable.GetData(takeItems[i].itemID);

				targetVector[0] += item.distance + 1;
				targetVector[1] += item.directionX + 1;
				targetVector[2] += item.directionY + 1;
				targetVector[3] += item.mount + 1;
				targetVector[4] += item.humanity + 1;
				targetVector[5] += item.island + 1;
				targetVector[6] += item.temperature + 1;
				targetVector[7] = 1f;
			}

			SortData(targetVector);
		}

		protected int SortScenery(TDScenery a, TDScenery b)
		{
			return a.distance - b.distance;
		}

		/// <summary>
		/// Fills m_CacheData from the full table by distance, then narrows it in place by
		/// temperature and then properties. A step runs only if the previous one returned true, and
		/// each returns false when its input list is empty. The result is left in m_CacheData.
		/// </summary>
		protected void SortData(VectorData target)
		{
			m_CacheData.Clear();

			bool haveData = ProcessDistance(target, m_DataSource);
			if(haveData == true)
			{
				haveData = ProcessTemperature(target, m_CacheData);
			}
			if(haveData == true)
			{
				haveData = ProcessSceneryProp(target, m_CacheData);
			}
		}

		/// <summary>
		/// A positive target temperature keeps sceneries at or above zero; zero or negative keeps
		/// those at or below zero. Removal runs backwards so later indexes stay valid.
		/// </summary>
		protected bool ProcessTemperature(VectorData target, List<TDScenery> source)
		{
			if(source.Count == 0)
			{
				return false;
			}

			float temperature = target[6];

			for(int i = source.Count - 1; i >= 0; --i)
			{
				if(temperature > 0)
				{
					if(source[i].temperature < 0)
					{
						source.RemoveAt(i);
					}
				}
				else
				{
					if(source[i].temperature > 0)
					{
						source.RemoveAt(i);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Keeps a scenery if any of mount, humanity or island reaches the target. It is removed
		/// only when all three fall below.
		/// </summary>
		protected bool ProcessSceneryProp(VectorData target, List<TDScenery> source)
		{
			if(source.Count == 0)
			{
				return false;
			}

			float mount = target.vectorRawData[3];
			float humanity = target.vectorRawData[4];
			float island = target.vectorRawData[5];
			for(int i = source.Count - 1; i >= 0; --i)
			{
				if(source[i].mount >= mount)
				{
					continue;
				}
				if(source[i].humanity >= humanity)
				{
					continue;
				}
				if(source[i].island >= island)
				{
					continue;
				}

				source.RemoveAt(i);
			}

			return true;
		}

		/// <summary>
		/// 根据方向去过滤场景
		/// </summary>
		/// <returns><c>true</c>, if direction was processed, <c>false</c> otherwise.</returns>
		/// <param name="target">Target.</param>
		/// <param name="source">Source.</param>
		protected bool ProcessDirection(VectorData target, List<TDScenery> source)
		{
			if(source.Count == 0)
			{
				return false;
			}
			// A positive target keeps sceneries at or above it on that axis, a negative target
			// keeps those at or below it, and zero does not filter. The continue after each
			// removal stops the Y check from reading or removing the same index again.
			float vectorX = target.vectorRawData[1];
			float vectorY = target.vectorRawData[2];
			for(int i = source.Count - 1; i >= 0; --i)
			{
				if(vectorX > 0)
				{
					if(source[i].directionX < vectorX)
					{
						source.RemoveAt(i);
						continue;
					}
				}
				else if(vectorX < 0)
				{
					if(source[i].directionX > vectorX)
					{
						source.RemoveAt(i);
						continue;
					}
				}


				if(vectorY > 0)
				{
					if(source[i].directionY < vectorY)
					{
						source.RemoveAt(i);
						continue;
					}
				}
				else if(vectorY < 0)
				{
					if(source[i].directionY > vectorY)
					{
						source.RemoveAt(i);
						continue;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// 根据距离过滤场景
		/// </summary>
		/// <returns><c>true</c>, if distance was processed, <c>false</c> otherwise.</returns>
		/// <param name="target">Target.</param>
		/// <param name="source">Source.</param>
		protected bool ProcessDistance(VectorData target, List<TDScenery> source)
		{
			if(source.Count == 0)
			{
				return false;
			}

			// Appends to m_CacheData, in reverse source order, every scenery at least as far as
			// the target. SortData clears the list beforehand.
			float tempDistance = target.vectorRawData[0];

			for(int i = source.Count - 1; i >= 0; --i)
			{
				if(source[i].distance >= tempDistance)
				{
					m_CacheData.Add(source[i]);
				}
			}
			return true;
		}

		/// <summary>
		/// Scores a ratio of target to source. A ratio below 1 scores ×100, floored at 1. From 1 to
		/// below 1.2 it scores ×1000. From 1.2 up it falls by 200 per unit from 1200, with a floor
		/// of 100. Examples: 0.5 → 50, 1.1 → 1100, 2.2 → 1000, 6.7 → 100.
		/// </summary>
		private float CalculateSingleAxis(float target, float source)
		{
			float score = target / source;
			if(score < 0.01f)
			{
				score = 0.01f;
			}
			if(score < 1.0f)
			{
				return score * 100;
			}
			if(score < 1.2f)
			{
				return score * 1000;
			}
			else
			{
				float result = 1200f - (score - 1.2f) * 200;
				if(result <= 100f)
				{
					return 100f;
				}
				else
				{
					return result;
				}
			}
		}

	}

	#region 数学相量运算
	/// <summary>
	/// The int constants match the enum values so that SortData can switch on entries of a plain
	/// int array.
	/// </summary>
	public class CalcualteMethod
	{
		public enum MethodType
		{
			PROBABILITY_ADD = 1,				//概率相加
			TRUNCATION		= 2,				//截断法
		}

		/// <summary>
		/// 概率相加法
		/// </summary>
		public const int PROBABILITY_ADD = 1;

		/// <summary>
		/// 截断法
		/// 选择总分排序后前n%的元素。
		/// </summary>
		public const int TRUNCATION = 2;

	}

	/// <summary>
	/// 场景选择计算器
	/// </summary>
	public class ScenerySelectVectorEngine
	{
		/// <summary>
		/// Pairs a vector with its score on the axis being processed; SortData sorts handlers by
		/// that score.
		/// </summary>
		public class VectorDataHandler
		{
			public VectorData vectorData;

			public float cacheScore;

			public VectorDataHandler(VectorData data)
			{
				this.vectorData = data;
			}
		}

		/// <summary>
		/// Every added source, kept across queries.
		/// </summary>
		private List<VectorDataHandler> m_SourceDataList;
		/// <summary>
		/// Working copy rebuilt on each SortData; it also serves as the result list.
		/// </summary>
		private List<VectorDataHandler> m_TempDataList;

		//根据每个计算的维度权重
		private float[] m_DiamensionWeight;
		//计算方法，如概率相加法，截断法
		private int[] m_CalcualteMethod;
		//相量的维度，比如一个相量包含[distance，direction]
		private int m_Dimension;
		//实时计算当前相量的得分
		private float m_CalculateTemp;

		/// <summary>
		/// Weight and method arrays from SetDiamensionInfo must be set before querying and hold at
		/// least this many entries, since SortData indexes them up to dimension.
		/// </summary>
		public ScenerySelectVectorEngine(int dimension)
		{
			m_SourceDataList = new List<VectorDataHandler>();
			m_TempDataList = new List<VectorDataHandler>();

			this.m_Dimension = dimension;
		}

		/// <summary>
		/// Gets the result data list.
		/// </summary>
		/// <returns>The result data list.</returns>
		public List<VectorDataHandler> GetResultDataList()
		{
			// Returns the working list itself, so its contents change with the next SortData or
			// Query.
			return m_TempDataList;
		}

		#region 设置计算相关参数

		public void SetDiamensionInfo(float[] weight, int[] method)
		{
			this.m_DiamensionWeight = weight;
			this.m_CalcualteMethod = method;
		}

		#endregion
		#region 添加计算源数据

		/// <summary>
		/// 添加场景源数据
		/// </summary>
		/// <param name="data">Data.</param>
		public void AddSourceData(VectorData data)
		{
			this.m_SourceDataList.Add(new VectorDataHandler(data));
		}

		#endregion
		#region 相量核心运算
		/// <summary>
		/// 查询目标向量的接口
		/// </summary>
		/// <returns>目标向量</returns>
		/// <param name="target">Target.</param>
		public VectorData Query(VectorData target)
		{
			// Returns null when nothing has been added. Otherwise it returns the survivor with the
			// highest total after all axes are applied.
			if(m_SourceDataList.Count == 0)
			{
				return null;
			}

			SortData(target);

			m_TempDataList.Sort(TotalScoreComparer);
			return m_TempDataList[0].vectorData;
		}

		/// <summary>
		/// 排序.
		/// </summary>
		/// <param name="target">Target.</param>
		public void SortData(VectorData target)
		{
			// Totals live on the shared VectorData, so they are reset on every source before
			// scoring. Each axis with a non-zero weight rescoring the remaining handlers and sorts
			// them best first. The axis then either adds weight × score to each total or cuts the
			// list. Method values other than 1 and 2 score and sort without changing anything.
			if(m_SourceDataList.Count == 0)
			{
				return;
			}
			m_TempDataList.Clear();
			m_TempDataList.AddRange(m_SourceDataList);

			//重置先前的数值
			for(int i = 0; i < m_SourceDataList.Count; i++)
			{
				m_SourceDataList[i].cacheScore = 0f;
				m_SourceDataList[i].vectorData.vectorScore = 0f;
			}
			for(int i = 0; i < m_Dimension; i++)
			{
				if(m_DiamensionWeight[i] == 0f)
				{
					continue;
				}

				float targetValue = target.vectorRawData[i];

				for(int j = m_TempDataList.Count - 1; j >= 0; j--)
				{
					m_TempDataList[j].cacheScore = 
						CalculateSingleAxis(targetValue, m_TempDataList[j].vectorData.vectorRawData[i]);
				}

				m_TempDataList.Sort(CacheScoreComparer);

				switch(m_CalcualteMethod[i])
				{
					case CalcualteMethod.PROBABILITY_ADD:
					{
						for(int j = m_TempDataList.Count - 1; j >= 0; j--)
						{
							//概率相加
							m_TempDataList[j].vectorData.vectorScore += 
								m_TempDataList[j].cacheScore * this.m_DiamensionWeight[i];
						}
					}
					break;
					case CalcualteMethod.TRUNCATION:
					{
						// Keeps the best 35%, rounded down. Example: 10 handlers keep 3. With
						// fewer than 3 handlers the count is 0 and nothing is removed.
						int removeCount = (int)(0.35f * (m_TempDataList.Count));
						if(removeCount > 0)
						{
							int forwardCount = m_TempDataList.Count - removeCount;
							m_TempDataList.RemoveRange(removeCount, forwardCount);
						}
					}
					break;
					default:
					{

					}
					break;
				}
			}
		}

		/// <summary>
		/// Orders higher axis scores first.
		/// </summary>
		protected int CacheScoreComparer(VectorDataHandler a, VectorDataHandler b)
		{
			if(a.cacheScore > b.cacheScore)
			{
				return -1;
			}
			else if(a.cacheScore < b.cacheScore)
			{
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Orders higher total scores first.
		/// </summary>
		protected int TotalScoreComparer(VectorDataHandler a, VectorDataHandler b)
		{
			if(a.vectorData.vectorScore > b.vectorData.vectorScore)
			{
				return -1;
			}
			else if(a.vectorData.vectorScore < b.vectorData.vectorScore)
			{
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Same scoring curve as ScenerySelectEngine.CalculateSingleAxis, highest for a
		/// target-to-source ratio just under 1.2.
		/// </summary>
		private float CalculateSingleAxis(float target, float source)
		{
			float score = target / source;
			if(score < 0.01f)
			{
				score = 0.01f;
			}
			if(score < 1.0f)
			{
				return score * 100;
			}
			if(score < 1.2f)
			{
				return score * 1000;
			}
			else
			{
				float result = 1200f - (score - 1.2f) * 200;
				if(result <= 100f)
				{
					return 100f;
				}
				else
				{
					return result;
				}
			}
		}

		#endregion
	}

	#endregion
}

/*
 * Finds target segments that run alongside a source segment within a set width and rewrites the
 * target's point list so the overlapping stretch is split off and tagged with FenGeID.
 * DealRepeatCut_All tests every source segment against every target segment. It uses
 * ProjectionPoint to drop perpendiculars from both target endpoints onto the source line, then
 * picks one of four overlap cases from where those feet land. If any case fires, it passes the
 * target to DealRepeatCut_RemoveLine and CombineTwoLocus, prunes the source, and removes the
 * target from curFileData.LocusList, renumbering the remaining serial numbers.
 */
using System;
using System.Windows.Forms;

using adtoCommon;



namespace MarkEditCtrl
{
    public partial class MainCtrl
    {
		/// <summary>
		/// 处理重划线
		/// </summary>
		bool DealRepeatCut_All(OneLocus Sclocus, OneLocus Tglocus)
		{
			// A missing locus counts as "no overlap handled", so the caller gets false and nothing
			// is changed.
			if (Sclocus == null || Tglocus == null) return false;
			// Set by every overlap case that changes the target (and unconditionally by the fourth
			// case); it alone decides whether the merge and removal steps after the loops run.
			bool index = false;

			Point p, q, outP2, outp, v2;
			double a12 = 0; double b12 = 0; double a34 = 0; double b34 = 0;

			//源轨迹中线段遍历
			for (int i = 0; i < Sclocus.PosList.Count; i++)
			{
				// Each inner PosList is a polyline, so segment j runs from point j to point j+1; a
				// sub-list with fewer than two points yields no segments.
				for (int j = 0; j < Sclocus.PosList[i].PosList.Count - 1; j++)
				{
					//若源划线0线段的strartnum与GetRepeatCutParam。Strartnum不一样处理
					if (Sclocus.PosList[i].PosList[j].PosID != startnum)
					{
						// Source segments shorter than RepeatCutMinLen are skipped. Their
						// Euclidean length is computed inline here, and the same formula is
						// repeated for target segments below.
						if (Math.Sqrt((Sclocus.PosList[i].PosList[j + 1].Pos.X - Sclocus.PosList[i].PosList[j].Pos.X) * (Sclocus.PosList[i].PosList[j + 1].Pos.X - Sclocus.PosList[i].PosList[j].Pos.X) +
						(Sclocus.PosList[i].PosList[j + 1].Pos.Y - Sclocus.PosList[i].PosList[j].Pos.Y) * (Sclocus.PosList[i].PosList[j + 1].Pos.Y - Sclocus.PosList[i].PosList[j].Pos.Y)) >= MachineParaList.RepeatCutMinLen)
						{
							//目标轨迹中线段遍历
							for (int k = 0; k < Tglocus.PosList.Count; k++)
							{
								// The bound re-reads Count on every pass, so points inserted into
								// this target sub-list further down extend the range being
								// scanned.
								for (int t = 0; t < Tglocus.PosList[k].PosList.Count - 1; t++)
								{
									//若目的点的ID不等于startNum则进行重划线处理
									if (Tglocus.PosList[k].PosList[t].PosID != startnum)
									{
										// Target segments are filtered by the same minimum length,
										// so both segments in a compared pair are at least
										// RepeatCutMinLen long.
										if (Math.Sqrt((Tglocus.PosList[k].PosList[t + 1].Pos.X - Tglocus.PosList[k].PosList[t].Pos.X) * (Tglocus.PosList[k].PosList[t + 1].Pos.X - Tglocus.PosList[k].PosList[t].Pos.X) +
											(Tglocus.PosList[k].PosList[t + 1].Pos.Y - Tglocus.PosList[k].PosList[t].Pos.Y) * (Tglocus.PosList[k].PosList[t + 1].Pos.Y - Tglocus.PosList[k].PosList[t].Pos.Y)) >= MachineParaList.RepeatCutMinLen)
										{
											q = Sclocus.PosList[i].PosList[j + 1].Pos;
											p = Sclocus.PosList[i].PosList[j].Pos;
											v2 = Tglocus.PosList[k].PosList[t].Pos;
											// outP2 becomes the foot of the target start point on
											// the source line; outp, below, is the foot of the
											// target end point.
											outP2.X = outP2.Y = 0;
											//求后两点距离动线段的垂足
											ProjectionPoint(p, q, v2, ref outP2);
											//判断重划宽度 栈两点距动线段垂足的距离 
											a12 = Sclocus.PosList[i].PosList[j + 1].Pos.X - Sclocus.PosList[i].PosList[j].Pos.X;
											b12 = Sclocus.PosList[i].PosList[j + 1].Pos.Y - Sclocus.PosList[i].PosList[j].Pos.Y;
											//从推理的角度来看，可以有三种情况，
											//一是目的线已分隔了源线，若ifinterset，
											//并且顺序是11,12,m1,m2，则向m1后放12，若顺序是11,m2,12,m1则向m2后放12， 
											//二是两条线只有一个交点,既目的线一个点在A中，而另一个在外面（B）， 要么是A,B，要么是B,A形式
											//第三种情况是m1,m2包含在0内，要么是11m1m2,
											if (Math.Sqrt((Tglocus.PosList[k].PosList[t].Pos.X - outP2.X) * (Tglocus.PosList[k].PosList[t].Pos.X - outP2.X) + (Tglocus.PosList[k].PosList[t].Pos.Y - outP2.Y) * (Tglocus.PosList[k].PosList[t].Pos.Y - outP2.Y)) <= MachineParaList.RepeatCutMaxWidth)
											{
												q = Sclocus.PosList[i].PosList[j + 1].Pos;
												p = Sclocus.PosList[i].PosList[j].Pos;
												v2 = Tglocus.PosList[k].PosList[t + 1].Pos;
												outp.X = outp.Y = 0;
												ProjectionPoint(p, q, v2, ref outp);
												// Both target endpoints must lie within
												// RepeatCutMaxWidth of the source line. If the start
												// passes but the end does not, the pair is left
												// alone.
												if (Math.Sqrt((Tglocus.PosList[k].PosList[t + 1].Pos.X - outp.X) * (Tglocus.PosList[k].PosList[t + 1].Pos.X - outp.X) + (Tglocus.PosList[k].PosList[t + 1].Pos.Y - outp.Y) * (Tglocus.PosList[k].PosList[t + 1].Pos.Y - outp.Y)) <= MachineParaList.RepeatCutMaxWidth)
												{
													// The sign of the dot product of the source
													// direction (a12,b12) and this target direction
													// tells whether the two segments run the same way
													// (positive) or opposite ways (negative). A zero
													// product means perpendicular.
													a34 = Tglocus.PosList[k].PosList[t + 1].Pos.X - Tglocus.PosList[k].PosList[t].Pos.X;
													b34 = Tglocus.PosList[k].PosList[t + 1].Pos.Y - Tglocus.PosList[k].PosList[t].Pos.Y;
													// Case one: both feet fall inside the source
													// segment's bounding box, meaning the whole target
													// segment lies over the source. Only the target
													// start point is tagged, and no point is added.
													if (outP2.X <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && outP2.X >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X)
														&& outP2.Y <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) && outP2.Y >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y)//垂足
														&& outp.X <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && outp.X >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X)
														&& outp.Y <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) && outp.Y >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y))
													{
														Tglocus.PosList[k].PosList[t].PosID = FenGeID;
														index = true;
													}
													else if (outP2.X <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && outP2.X >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X)
													&& outP2.Y <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) && outP2.Y >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y)//垂足
													&& (outp.X >= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) || outp.X <= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X)
															|| outp.Y >= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) || outp.Y <= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y)))
													{
														// Case two: only the start's foot lies inside. The
														// source endpoint that the target passes beyond, its
														// start when reversed and its end when aligned, is
														// inserted after the target start. A zero dot
														// product changes nothing.
														if (a12 * a34 + b12 * b34 < 0)
														{
															// Skipped when the foot already equals that
															// endpoint, since the inserted point would duplicate
															// it. The comparison is exact, which is why
															// ProjectionPoint rounds its output.
															if (outP2.X != Sclocus.PosList[i].PosList[j].Pos.X || outP2.Y != Sclocus.PosList[i].PosList[j].Pos.Y)
															{
																LocusPos mm = new LocusPos();
																mm.Pos.X = Sclocus.PosList[i].PosList[j].Pos.X;
																mm.Pos.Y = Sclocus.PosList[i].PosList[j].Pos.Y;
																mm.Choosed = false;
																mm.CutDown = false;
																mm.StartCutPos = false;
																mm.Pointtype = PointType.Locuspos;
																mm.IVUCutPos.Choosed = false;
																// Example: source (0,0)-(10,0), target (2,1)-(15,1),
																// width 2. The feet are (2,0) inside and (15,0)
																// outside, the dot product is 130 (positive), so
																// (10,0) is inserted and the target becomes
																// (2,1),(10,0),(15,1), with (2,1) tagged.
																Tglocus.PosList[k].PosList.Insert(t + 1, mm);
																Tglocus.PosList[k].PosList[t].PosID = FenGeID;
																// Steps onto the inserted point so the loop's own
																// increment moves past it, and the new sub-segment
																// is not compared again with this source segment.
																t++;
																index = true;
															}
														}
														else if (a12 * a34 + b12 * b34 > 0)
														{
															if (outP2.X != Sclocus.PosList[i].PosList[j + 1].Pos.X || outP2.Y != Sclocus.PosList[i].PosList[j + 1].Pos.Y)
															{
																LocusPos mm = new LocusPos();
																mm.Pos.X = Sclocus.PosList[i].PosList[j + 1].Pos.X;
																mm.Pos.Y = Sclocus.PosList[i].PosList[j + 1].Pos.Y;
																mm.Choosed = false;
																mm.CutDown = false;
																mm.StartCutPos = false;
																mm.Pointtype = PointType.Locuspos;
																mm.IVUCutPos.Choosed = false;
																Tglocus.PosList[k].PosList.Insert(t + 1, mm);
																Tglocus.PosList[k].PosList[t].PosID = FenGeID;
																t++;
																index = true;
															}
														}
													}
													else if ((outP2.X >= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) || outP2.X <= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X)
														|| outP2.Y >= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) || outP2.Y <= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y))
														&& outp.X <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X) && outp.X >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.X, Sclocus.PosList[i].PosList[j].Pos.X)
														&& outp.Y <= Math.Max(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y) && outp.Y >= Math.Min(Sclocus.PosList[i].PosList[j + 1].Pos.Y, Sclocus.PosList[i].PosList[j].Pos.Y))
													{
														// Case three mirrors case two: only the end's foot
														// lies inside. Here the inserted source endpoint,
														// not the target start, carries FenGeID.
														if (a12 * a34 + b12 * b34 < 0)
														{
															if (outp.X != Sclocus.PosList[i].PosList[j + 1].Pos.X || outp.Y != Sclocus.PosList[i].PosList[j + 1].Pos.Y)
															{
																LocusPos mm = new LocusPos();
																mm.Pos.X = Sclocus.PosList[i].PosList[j + 1].Pos.X;
																mm.Pos.Y = Sclocus.PosList[i].PosList[j + 1].Pos.Y;
																mm.PosID = FenGeID;
																mm.Choosed = false;
																mm.CutDown = false;
																mm.StartCutPos = false;
																mm.Pointtype = PointType.Locuspos;
																mm.IVUCutPos.Choosed = false;
																Tglocus.PosList[k].PosList.Insert(t + 1, mm);
																t++;
																index = true;
															}
														}
														else if (a12 * a34 + b12 * b34 > 0)
															{
																if (outp.X != Sclocus.PosList[i].PosList[j].Pos.X || outp.Y != Sclocus.PosList[i].PosList[j].Pos.Y)
																{
																	LocusPos mm = new LocusPos();
																	mm.Pos.X = Sclocus.PosList[i].PosList[j].Pos.X;
																	mm.Pos.Y = Sclocus.PosList[i].PosList[j].Pos.Y;
																	mm.PosID = FenGeID;
																	mm.Choosed = false;
																	mm.CutDown = false;
																	mm.StartCutPos = false;
																	mm.Pointtype = PointType.Locuspos;
																	mm.IVUCutPos.Choosed = false;
																	Tglocus.PosList[k].PosList.Insert(t + 1, mm);
																	t++;
																	index = true;
																}
															}
													}
													else if (Sclocus.PosList[i].PosList[j].Pos.X <= Math.Max(outP2.X, outp.X) && Sclocus.PosList[i].PosList[j].Pos.X >= Math.Min(outP2.X, outp.X)
														&& Sclocus.PosList[i].PosList[j].Pos.Y <= Math.Max(outP2.Y, outp.Y) && Sclocus.PosList[i].PosList[j].Pos.Y >= Math.Min(outP2.Y, outp.Y)
														&& Sclocus.PosList[i].PosList[j + 1].Pos.X <= Math.Max(outP2.X, outp.X) && Sclocus.PosList[i].PosList[j + 1].Pos.X >= Math.Min(outP2.X, outp.X)
														&& Sclocus.PosList[i].PosList[j + 1].Pos.Y <= Math.Max(outP2.Y, outp.Y) && Sclocus.PosList[i].PosList[j + 1].Pos.Y >= Math.Min(outP2.Y, outp.Y))
													{
														// Case four: the target extends past both ends of
														// the source segment. Both source endpoints are
														// inserted in travel order, and the first of them
														// carries FenGeID.
														index = true;
														if (a12 * a34 + b12 * b34 < 0)
														{
															LocusPos mm = new LocusPos();
															mm.Pos.X = Sclocus.PosList[i].PosList[j].Pos.X;
															mm.Pos.Y = Sclocus.PosList[i].PosList[j].Pos.Y;
															mm.Choosed = false;
															mm.CutDown = false;
															mm.StartCutPos = false;
															mm.Pointtype = PointType.Locuspos;
															mm.IVUCutPos.Choosed = false;
															// Both inserts go to t+1, so the second one lands
															// ahead of the first. Example: source (3,0)-(6,0),
															// target (0,1)-(10,1) with a positive dot product
															// gives (0,1),(3,0) tagged,(6,0),(10,1).
															Tglocus.PosList[k].PosList.Insert(t + 1, mm);
															mm = new LocusPos();
															mm.Pos.X = Sclocus.PosList[i].PosList[j + 1].Pos.X;
															mm.Pos.Y = Sclocus.PosList[i].PosList[j + 1].Pos.Y;
															mm.PosID = FenGeID;
															mm.Choosed = false;
															mm.CutDown = false;
															mm.StartCutPos = false;
															mm.Pointtype = PointType.Locuspos;
															mm.IVUCutPos.Choosed = false;
															Tglocus.PosList[k].PosList.Insert(t + 1, mm);
															// Skips both inserted points for the same reason as
															// the single-insert cases.
															t = t + 2;
														}
														else
														{
															LocusPos mm = new LocusPos();
															mm.Pos.X = Sclocus.PosList[i].PosList[j + 1].Pos.X;
															mm.Pos.Y = Sclocus.PosList[i].PosList[j + 1].Pos.Y;
															mm.Choosed = false;
															mm.CutDown = false;
															mm.StartCutPos = false;
															mm.Pointtype = PointType.Locuspos;
															mm.IVUCutPos.Choosed = false;
															Tglocus.PosList[k].PosList.Insert(t + 1, mm);
															mm = new LocusPos();
															mm.Pos.X = Sclocus.PosList[i].PosList[j].Pos.X;
															mm.Pos.Y = Sclocus.PosList[i].PosList[j].Pos.Y;
															mm.PosID = FenGeID;
															mm.Choosed = false;
															mm.CutDown = false;
															mm.StartCutPos = false;
															mm.Pointtype = PointType.Locuspos;
															mm.IVUCutPos.Choosed = false;
															Tglocus.PosList[k].PosList.Insert(t + 1, mm);
															t = t + 2;
														}


													}
												}


											}
										}
									}
								}
							}
						}
					}
				}
			}
			if (index)
			{
				// These two calls run only after some target point was inserted or tagged, and
				// they run in this order.
				DealRepeatCut_RemoveLine(Tglocus, 0);
				CombineTwoLocus(Tglocus, Sclocus);
				// Drops source sub-lists left with fewer than two points, meaning no segments; i--
				// keeps the next entry from being skipped after RemoveAt.
				for (int i = 0; i < Sclocus.PosList.Count; i++)
				{
					if (!(Sclocus.PosList[i].PosList.Count > 1))
					{
						Sclocus.PosList.RemoveAt(i);
						i--;
					}
				}
				// Finds the target in the file's locus list by SerialNum, not by reference.
				for (int i = 0; i < curFileData.LocusList.Count; i++)
				{
					if (curFileData.LocusList[i].SerialNum == Tglocus.SerialNum)
					{
						int num = Tglocus.SerialNum;
						// After removal, every locus numbered above the removed one is
						// decremented. Example: removing 3 from 1,2,3,4,5 leaves 1,2,3,4, so
						// serial numbers stay contiguous.
						curFileData.LocusList.RemoveAt(i);
						for (int j = 0; j < curFileData.LocusList.Count; j++)
						{
							if (curFileData.LocusList[j].SerialNum > num)
							{
								curFileData.LocusList[j].SerialNum--;
							}
						}
						// Only the first match is removed. If no entry matches, the list stays as
						// it is and true is still returned.
						return true;
					}
				}
				return true;
			}
			else return false;
		}
		/// <summary>
		/// 求点p3到直线p1p2的垂足IntersectXY
		/// </summary>
		void ProjectionPoint(Point p1, Point p2, Point p3, ref Point IntersectXY)
		{
			double a = 0; double b = 0;
			// (a,b) is the direction of line p1p2; the perpendicular from p3 meets the line at p1
			// + s·(a,b) with s = ((p3−p1)·(a,b))/(a²+b²).
			a = p2.X - p1.X; b = p2.Y - p1.Y;
			// A non-horizontal line uses the closed-form X. A near-zero b goes to the horizontal
			// branch, and p1 equal to p2 also ends up there.
			if (Math.Abs(b) > 0.0000001)
			{
				// Expanded form of p1.X + a·s. Example: p1 (0,0), p2 (2,2), p3 (2,0) gives a=b=2
				// and X=(4·2+0−4·0)/8=1.
				IntersectXY.X = (a * a * p3.X + b * b * p1.X - a * b * (p1.Y - p3.Y)) / (a * a + b * b);
				// Y follows from the line's slope b/a, so the example continues as Y=0+2·(1−0)/2=1
				// and the foot is (1,1). For a vertical line, X already equals p1.X, and Y is
				// taken from p3.
				if (Math.Abs(a) > 0.0000001)
					IntersectXY.Y = p1.Y + (b * (IntersectXY.X - p1.X)) / a;
				else
					IntersectXY.Y = p3.Y;
			}
			else
			{
				// On a horizontal line, the foot is directly below or above p3 at the line's
				// height.
				IntersectXY.X = p3.X;
				IntersectXY.Y = p1.Y;
			}
			// Rounding to six decimals lets the caller's exact comparisons of a foot with a
			// segment endpoint match when the two are meant to coincide.
			IntersectXY.X = Math.Round(IntersectXY.X, 6);
			IntersectXY.Y = Math.Round(IntersectXY.Y, 6);
		}
    }





}

/*
 * Smooths a pen stroke point by point: CheckDot buffers each incoming Dot in the caller's srcDots
 * list and returns in effectDots the points that are ready for output, possibly moved or re-typed.
 * Positions are fixed point, x + fx/128, and the geometry helpers convert them to floats before
 * measuring distances, turn angles and slopes. While the stroke runs, judge waits for five
 * buffered points and then settles the third-from-last point, looking two points back and two
 * ahead; its first call in a stroke also settles the first two points. When the end-type dot
 * arrives, judgeless adjusts and emits a stroke of at most five points in one go, or judgeend
 * settles the last three points, and srcDots is then emptied for the next stroke. The caller must
 * pass the same srcDots list on every call of a stroke, since it holds the stroke's history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

using TQLComm;


namespace CheckPoint
{
    /// <summary>
    /// Has no fields; all stroke state lives in the lists the caller passes in, so one instance can
    /// serve several strokes as long as each stroke has its own srcDots.
    /// </summary>
    public class Check
    {
        /*==========================================================
        * 参数:
        *   
        * CheckDot :   检查输入的一个点，与srcDot中的点判断后得到effectDot中的点,effectdots中的点数不一定为1
        * 说明:
		*   Dot结构体参照TQLComm命名空间中的结构体定义
		*   
        ============================================================*/
        public List<Dot> CheckDot(Dot dot, ref List<Dot> srcDots, ref List<Dot> effectDots)
        {
            // The output list is emptied on every call, so the caller must consume the returned
            // points before calling again.
            effectDots.Clear(); // 清空effectDots
            if (dot.type == DotType.最后一个点)
            {
                Console.WriteLine("笔画结束");
                // With nothing buffered, the end dot is dropped and an empty list is returned, so
                // a lone end dot yields no output and srcDots stays empty.
                if (srcDots.Count == 0)
                {
                    return effectDots;
                }
                srcDots.Add(dot);
                // The count includes the end dot. Four buffered points plus the end give 5 and go
                // to judgeless. Five buffered points, of which judge already emitted three, plus
                // the end give 6 and go to judgeend, which emits only the last three.
                if (srcDots.Count <= 5)
                {
                    effectDots = judgeless(effectDots, ref srcDots); // 集合中点不超过5个点
                }
                else
                {
                    effectDots = judgeend(effectDots, ref srcDots); // 集合中点超过5个点    
                }
                // Clearing after the judging resets the buffer for the next stroke; the settled
                // points stay in effectDots.
                srcDots.Clear(); //笔画结束
            }
            else
            {
                Console.WriteLine("笔画正常");
                // 添加点到srcDots中
                srcDots.Add(dot);
                // Below five points the empty effectDots is returned and the point just waits.
                // From five on, each new point lets judge emit the point two places behind it.
                if (srcDots.Count >= 5) //集合中点大于等于5个点
                {
                    effectDots = judge(effectDots, ref srcDots);
                }
            }

            return effectDots;
        }

        // 集合中点大于等于5个点
        private List<Dot> judge(List<Dot> effectDots, ref List<Dot> srcDots)
        {
            // Stream order of the window is C, B, A, D, E (indices size-5 to size-1), so A is the
            // middle point with two points on each side; at least five points must be buffered.
            int size = srcDots.Count; // dots集合的大小
            Dot dotA = srcDots.ElementAt(size - 3);
            Dot dotB = srcDots.ElementAt(size - 4);
            Dot dotC = srcDots.ElementAt(size - 5);
            Dot dotD = srcDots.ElementAt(size - 2);
            Dot dotE = srcDots.ElementAt(size - 1);
            
            // Distances, angles and slopes are measured once here from the unmoved points. Later
            // branches keep testing these values even after C, B or A has moved, so more than one
            // branch below can fire on the same call.
            float CB = dis(dotC, dotB); // CB之间的距离
            float BA = dis(dotB, dotA); // BA之间的距离
            float AD = dis(dotA, dotD); // AD之间的距离
            float DE = dis(dotD, dotE); // DE之间的距离

            // Degrees at the middle vertex: about 180 for a straight run, small when the path
            // doubles back.
            float CBA = angle(dotC, dotB, dotA); // 角CBA的度数
            float BAD = angle(dotB, dotA, dotD); // 角BAD的度数
            float ADE = angle(dotA, dotD, dotE); // 角ADE的度数

            // Only the signs of AB and DA are tested below.
            float BC = slope(dotC, dotB); // BC之间的斜率
            float AB = slope(dotB, dotA); // AB之间的斜率
            float DA = slope(dotA, dotD); // DA之间的斜率
            float ED = slope(dotD, dotE); // ED之间的斜率

            float tempX;
            float tempY;

            // 集合中点有5个点    例如：针对 789点的调整   此前评定  5 6 7 已经校验评定
            if (size == 5)
            {
                // C and B are still unsent only on the first call of a stroke, with exactly five
                // points, so they are adjusted here and emitted ahead of A. On later calls they
                // were already emitted as earlier A points. A long C–B with a short B–A moves C to
                // 0.001 left of B on the B–A line, so the outlying first point sits beside B.
                if ((CB > 8) && (BA < 8))
                {
                    tempX = dotB.x + dotB.fx / 128f - 0.001f;
                    tempY = computeLineY1(dotB, dotA);
                    // Splitting back to fixed point truncates: tempX = 10.3 gives x = 10 and fx =
                    // (int)(0.3 * 128) = 38.
                    dotC.x = (int)tempX;
                    dotC.fx = (int)((tempX - dotC.x) * 128);
                    dotC.y = (int)tempY;
                    dotC.fy = (int)((tempY - dotC.y) * 128);
                }

                // When C–B and B–A are both long, B is moved next to A: x is A's x minus 0.2 and y
                // is the A–D line evaluated 0.001 left of A.
                if ((CB > 8) && (BA > 8)) // 调整B点坐标
                {
                    tempY = computeLineY1(dotA, dotD);
                    
                    tempX = dotA.x + dotA.fx / 128f - 0.2f;
                    dotB.x = (int)tempX;
                    dotB.fx = (int)((tempX - dotB.x) * 128);
                    dotB.y = (int)tempY;
                    dotB.fy = (int)((tempY - dotB.y) * 128);
                }else if ((CB > 8) && (AD > 8))
                {

                    // Reached with a long C–B, a B–A of at most 8 and a long A–D. A is re-placed
                    // using the D–E line evaluated just left of D. B's integer x and y then become
                    // the truncated average of C's and A's integer parts, and B keeps its own
                    // fractions.
                    tempY = computeLineY1(dotD, dotE);

                    tempX = dotD.x + dotE.fx / 128f - 0.2f;
                    dotA.x = (int)tempX;
                    dotA.fx = (int)((tempX - dotA.x) * 128);
                    dotA.y = (int)tempY;
                    dotA.fy = (int)((tempY - dotA.y) * 128);

                    // Integer division truncates: C.x = 10 and A.x = 15 give B.x = 12.
                    dotB.x = (dotC.x + dotA.x) / 2;
                    dotB.y = (dotC.y + dotA.y) / 2;
                }
                

                // Short C–B, long B–A and short A–D: B is placed beside A as above, then C goes
                // one unit lower than B in both integer x and y and keeps its own fractions.
                if ((CB <= 8) && (BA > 8) && (AD < 8))
                {
                    tempY = computeLineY1(dotA, dotD);

                    tempX = dotA.x + dotA.fx / 128f - 0.2f;
                    dotB.x = (int)tempX;
                    dotB.fx = (int)((tempX - dotB.x) * 128);
                    dotB.y = (int)tempY;
                    dotB.fy = (int)((tempY - dotB.y) * 128);

                    dotC.x = dotB.x - 1;
                    dotC.y = dotB.y - 1;
                }

                // An Insert at i followed by RemoveAt(i + 1) replaces the element at i. With size
                // 5, C overwrites index 0 and B overwrites index 1, and both are emitted before A
                // is settled below.
                srcDots.Insert(size - 5, dotC);
                srcDots.RemoveAt(size + 1 - 5);
                srcDots.Insert(size - 4, dotB);
                srcDots.RemoveAt(size + 1 - 4);
                effectDots.Add(dotC);
                effectDots.Add(dotB);
            }

            // 设置过近的点做处理， (两条线相互连接)
            if ((BA < 4) && (AD > 4) && (DE < 4))
            {
                // A short step into A, a jump of more than 4 to D and another short step give A
                // zero force and the type CheckDot treats as a stroke's last point. A is written
                // back and emitted, and the rules after this one are skipped. This test uses a
                // threshold of 4 and runs before the threshold-8 rules.
                dotA.force = 0;
                dotA.type = DotType.最后一个点;
                srcDots.Insert(size - 3, dotA);
                srcDots.RemoveAt(size + 1 - 3);
                effectDots.Add(dotA);
                return effectDots; 
            }

            // If A is far from B and also far from D, it is taken as an outlier and moved to the
            // exact float midpoint of B and D, e.g. B (2,0) and D (4,2) give A (3,1). Otherwise A
            // keeps its own x minus 0.2 and takes y from the C–B line just right of C.
            if (BA > 8)
            {
                if (AD > 8)
                {
                    // 取B、D的中点作为A
                    float BAx = dotB.x + dotB.fx / 128f;
                    float BAy = dotB.y + dotB.fy / 128f;
                    float DAx = dotD.x + dotD.fx / 128f;
                    float DAy = dotD.y + dotD.fy / 128f;
                    float Cx = (BAx + DAx) / 2;
                    float Cy = (BAy + DAy) / 2;
                    dotA.x = (int)Cx;
                    dotA.fx = (int)((Cx - dotA.x) * 128);
                    dotA.y = (int)Cy;
                    dotA.fy = (int)((Cy - dotA.y) * 128);
                }
                else
                {
                    tempX = (float)(dotA.x + dotA.fx / 128f) - 0.2f;
                    tempY = computeLineY2(dotC, dotB);
                    dotA.x = (int)tempX;
                    dotA.fx = (int)((tempX - dotA.x) * 128);
                    dotA.y = (int)tempY;
                    dotA.fy = (int)((tempY - dotA.y) * 128);
                    dotD.x = dotA.x + 1;
                }

                // A replaces index size-3 before it is emitted. The next call then reads this
                // adjusted point as its B, and the call after that reads it as its C.
                srcDots.Insert(size - 3, dotA);
                srcDots.RemoveAt(size + 1 - 3);
                effectDots.Add(dotA);
                return effectDots; 
            }
            else if (((AB > 0) && (DA > 0)) || ((AB < 0) && (DA < 0)))
            {
                // B–A is at most 8 here. When both slopes have the same nonzero sign, the path
                // keeps one direction through A, so A passes unchanged. A slope of exactly zero
                // fails both sign tests and falls through to the next case.
                srcDots.Insert(size - 3, dotA);
                srcDots.RemoveAt(size + 1 - 3);
                effectDots.Add(dotA);
                return effectDots;
            }
            else
            {
                // Here the slope sign flips at A. A turn BAD under 80 degrees is a sharp reversal,
                // and A is replaced by the midpoint of B and D. A wider turn emits A as it is,
                // without rewriting srcDots.
                if (BAD < 80)
                {
                    float BAx = dotB.x + dotB.fx / 128f;
                    float BAy = dotB.y + dotB.fy / 128f;
                    float DAx = dotD.x + dotD.fx / 128f;
                    float DAy = dotD.y + dotD.fy / 128f;
                    float Cx = (BAx + DAx) / 2;
                    float Cy = (BAy + DAy) / 2;
                    dotA.x = (int)Cx;
                    dotA.fx = (int)((Cx - dotA.x) * 128);
                    dotA.y = (int)Cy;
                    dotA.fy = (int)((Cy - dotA.y) * 128);
                    srcDots.Insert(size - 3, dotA);
                    srcDots.RemoveAt(size + 1 - 3);
                    effectDots.Add(dotA);
                    return effectDots;
                }
                else
                {
                    effectDots.Add(dotA);
                    return effectDots;
                }
            }
        }


        // 集合中点不超过5个点
        private List<Dot> judgeless(List<Dot> effectDots, ref List<Dot> srcDots)
        {
            // Settles a whole stroke of at most five points, the end dot included, in one pass.
            // Each count has its own rules, with distances and angles measured before any point
            // moves, and the points keep their order when written back.
            if (srcDots.Count == 1)
            {
                effectDots.Add(srcDots.ElementAt(0));
                return effectDots;
            }

            // Two points emit nothing in either branch; a gap over 8 also empties srcDots here.
            if(srcDots.Count == 2)
            {
                float BC = dis(srcDots.ElementAt(0), srcDots.ElementAt(1));
                if(BC > 8)
                {
                    srcDots.Clear();
                    return effectDots;
                }
                return effectDots;
            }
            else if (srcDots.Count == 3)
            {
                // Indices run in stream order A, B, C here, unlike judge, where A is the middle
                // point.
                Dot dotA = srcDots.ElementAt(0);
                Dot dotB = srcDots.ElementAt(1);
                Dot dotC = srcDots.ElementAt(2);
                float AB = dis(dotA, dotB);
                float BC = dis(dotB, dotC);

                float ab = slope(dotA, dotB);
                float bc = slope(dotB, dotC);
                float ABC = angle(dotA, dotB, dotC);

                // kind 161
                if ((AB > 8) && ( BC < 8))
                {
                    // A long first step into a short second one snaps A exactly onto B with zeroed
                    // fractions, which collapses the first segment.
                    dotA.x = dotB.x;
                    dotA.fx = 0;
                    dotA.y = dotB.y;
                    dotA.fy = 0;
                }

                // kind 162
                if((AB > 8) && (BC > 8))
                {
                    // Two long steps that end near the start (A–C under 8) form a spike, so B
                    // moves to the midpoint of A and C. Integer and fraction parts are averaged
                    // separately with integer division, so x 3 and 4 with zero fractions give 3.0,
                    // and fx 64 and 0 give 32.
                    float AC = dis(dotA, dotC);
                    if(AC < 8)
                    {
                        dotB.x = (dotA.x + dotC.x) / 2;
                        dotB.fx = (dotA.fx + dotC.fx) / 2;
                        dotB.y = (dotA.y + dotC.y) / 2;
                        dotB.fy = (dotA.fy + dotC.fy) / 2;
                    }
                }
                if((AB < 8) && (BC > 8))
                {
                    // A short first step and a long second one put C one unit right of B's integer
                    // x at B's integer y; C keeps its fractions.
                    dotC.x = dotB.x + 1;
                    dotC.y = dotB.y;
                }
                if((AB < 8) && (BC < 8))
                {
                    // Two short steps with a turn under 80 degrees put B at the midpoint of A and
                    // C. A distance of exactly 8 passes none of these strict tests, so such points
                    // are left as they are.
                    if(ABC < 80)
                    {
                        dotB.x = (dotA.x + dotC.x) / 2;
                        dotB.fx = (dotA.fx + dotC.fx) / 2;
                        dotB.y = (dotA.y + dotC.y) / 2;
                        dotB.fy = (dotA.fy + dotC.fy) / 2;
                    }
                }
                // The list is rebuilt from the adjusted values in order, so srcDots matches the
                // emitted points until CheckDot clears it.
                srcDots.Clear();
                srcDots.Add(dotA);
                srcDots.Add(dotB);
                srcDots.Add(dotC);
                effectDots.Add(dotA);
                effectDots.Add(dotB);
                effectDots.Add(dotC);
                return effectDots;
            }
            else if(srcDots.Count == 4)
            {
                Dot dotA = srcDots.ElementAt(0);
                Dot dotB = srcDots.ElementAt(1);
                Dot dotC = srcDots.ElementAt(2);
                Dot dotD = srcDots.ElementAt(3);
                float AB = dis(dotA, dotB);
                float BC = dis(dotB, dotC);
                float CD = dis(dotC, dotD);
                float ABC = angle(dotA, dotB, dotC);
                float BCD = angle(dotB, dotC, dotD);

                // A long first step into a short one moves A one unit lower than B in both integer
                // x and y, and A keeps its own fractions.
                if((AB > 8) && (BC < 8))
                {
                    dotA.x = dotB.x - 1;
                    dotA.y = dotB.y - 1;
                }
                if ((AB > 8) && (BC > 8))
                {
                    if(ABC < 80)
                    {
                        dotB.x = (dotA.x + dotC.x) / 2;
                        dotB.fx = (dotA.fx + dotC.fx) / 2;
                        dotB.y = (dotA.y + dotC.y) / 2;
                        dotB.fy = (dotA.fy + dotC.fy) / 2;
                    }
                }
                if((AB < 8) && (BC > 8) && (CD < 8))
                {
                    // Short, long, short steps around B–C give B zero force and the type CheckDot
                    // uses for a stroke's last point.
                    dotB.force = 0;
                    dotB.type = DotType.最后一个点;
                }
                if((AB < 8) && (BC < 8))
                {
                    if(ABC < 80)
                    {
                        dotB.x = (dotA.x + dotC.x) / 2;
                        dotB.fx = (dotA.fx + dotC.fx) / 2;
                        dotB.y = (dotA.y + dotC.y) / 2;
                        dotB.fy = (dotA.fy + dotC.fy) / 2;
                    }
                }
                //3, 4
                if((BC > 8) && (CD > 8))
                {
                    // The same midpoint rule is applied to C using B and D. BCD was measured
                    // before B moved, but the midpoint uses B's current, possibly moved, position.
                    if (BCD < 80)
                    {
                        dotC.x = (dotB.x + dotD.x) / 2;
                        dotC.fx = (dotB.fx + dotD.fx) / 2;
                        dotC.y = (dotB.y + dotD.y) / 2;
                        dotC.fy = (dotB.fy + dotD.fy) / 2;
                    }
                }
                if((BC < 8) && (CD < 8))
                {
                    if(BCD < 80)
                    {
                        dotC.x = (dotB.x + dotD.x) / 2;
                        dotC.fx = (dotB.fx + dotD.fx) / 2;
                        dotC.y = (dotB.y + dotD.y) / 2;
                        dotC.fy = (dotB.fy + dotD.fy) / 2;
                    }
                }
                if((CD > 8) && (BC < 8))
                {
                    // Short B–C then long C–D: D is pulled back to 0.2 right of C, with y taken
                    // from the B–C line just right of B.
                    float tempX = (float)(dotC.x + dotC.fx / 128.0f) + 0.2f;
                    float tempY = computeLineY2(dotB, dotC);
                    dotD.x = (int)tempX;
                    dotD.fx = (int)((tempX - dotD.x) * 128);
                    dotD.y = (int)tempY;
                    dotD.fy = (int)((tempY - dotD.y) * 128);
                }
                srcDots.Clear();
                srcDots.Add(dotA);
                srcDots.Add(dotB);
                srcDots.Add(dotC);
                srcDots.Add(dotD);
                effectDots.Add(dotA);
                effectDots.Add(dotB);
                effectDots.Add(dotC);
                effectDots.Add(dotD);
                return effectDots;
            }
            else if (srcDots.Count == 5)
            {
                Dot dotA = srcDots.ElementAt(0);
                Dot dotB = srcDots.ElementAt(1);
                Dot dotC = srcDots.ElementAt(2);
                Dot dotD = srcDots.ElementAt(3);
                Dot dotE = srcDots.ElementAt(4);
                float AB = dis(dotA, dotB);
                float BC = dis(dotB, dotC);
                float CD = dis(dotC, dotD);
                float DE = dis(dotD, dotE);

                float ABC = angle(dotA, dotB, dotC);
                float BCD = angle(dotB, dotC, dotD);
                float CDE = angle(dotC, dotD, dotE);

                // Rules for A and B repeat the four-point case. The rules for C, D and E below
                // work on values already changed above, while the distances and angles they test
                // are the original ones.
                if ((AB > 8) && (BC < 8))
                {
                    dotA.x = dotB.x - 1;
                    dotA.y = dotB.y - 1;
                }
                if ((AB > 8) && (BC > 8))
                {
                    if (ABC < 80)
                    {
                        dotB.x = (dotA.x + dotC.x) / 2;
                        dotB.fx = (dotA.fx + dotC.fx) / 2;
                        dotB.y = (dotA.y + dotC.y) / 2;
                        dotB.fy = (dotA.fy + dotC.fy) / 2;
                    }
                }
                if ((AB < 8) && (BC > 8) && (CD < 8))
                {
                    dotB.force = 0;
                    dotB.type = DotType.最后一个点;
                }
                if ((AB < 8) && (BC < 8))
                {
                    if (ABC < 80)
                    {
                        dotB.x = (dotA.x + dotC.x) / 2;
                        dotB.fx = (dotA.fx + dotC.fx) / 2;
                        dotB.y = (dotA.y + dotC.y) / 2;
                        dotB.fy = (dotA.fy + dotC.fy) / 2;
                    }
                }
                if ((BC > 8) && (CD > 8))
                {
                    if (BCD < 80)
                    {
                        float ab = slope(dotA, dotB);
                        float de = slope(dotD, dotE);
                        // Long B–C and C–D with a sharp turn at C make C a spike. If A–B and D–E
                        // slope in opposite directions, C becomes the crossing of those two lines;
                        // otherwise it becomes the midpoint of B and D. Here ab uses B after any
                        // move above.
                        if (((ab < 0) && (de > 0)) || ((ab > 0) && (de < 0)))
                        {
                            // 按AB线段与DE线段的交叉点计算C点坐标
                            float tempX = computeCrossingDotX(ref dotA, ref dotB, ref dotD, ref dotE);
                            float tempY = computeCrossingDotY(ref dotA, ref dotB, ref dotD, ref dotE);
                            dotC.y = (int)tempY;
                            dotC.fy = (int)((tempY - dotC.y) * 128);
                            dotC.x = (int)tempX;
                            dotC.fx = (int)((tempX - dotC.x) * 128);
                        }
                        else
                        {
                            dotC.x = (dotB.x + dotD.x) / 2;
                            dotC.y = (dotB.y + dotD.y) / 2;
                            dotC.fx = (dotB.fx + dotD.fx) / 2;
                            dotC.fy = (dotB.fy + dotD.fy) / 2;
                        }
                    }
                }
                if ((BC < 8) && (CD < 8))
                {
                    if (BCD < 80)
                    {
                        dotC.x = (dotB.x + dotD.x) / 2;
                        dotC.fx = (dotB.fx + dotD.fx) / 2;
                        dotC.y = (dotB.y + dotD.y) / 2;
                        dotC.fy = (dotB.fy + dotD.fy) / 2;
                    }

                }
                // Short B–C, long C–D and short D–E give C zero force and the stroke-ending type,
                // as judge does for A.
                if ((CD > 8) && (BC < 8) && (DE < 8))
                {
                    dotC.force = 0;
                    dotC.type = DotType.最后一个点;
                }
                if ((CD > 8) && (DE > 8))
                {
                    if (CDE < 80)
                    {
                        // D is smoothed to the midpoint of C and E when the turn at D is under 80
                        // degrees and its two neighbouring steps are both long or both short.
                        dotD.x = (dotC.x + dotE.x) / 2;
                        dotD.fx = (dotC.fx + dotE.fx) / 2;
                        dotD.y = (dotC.y + dotE.y) / 2;
                        dotD.fy = (dotC.fy + dotE.fy) / 2;
                    }
                }
                if ((CD < 8) && (DE < 8))
                {
                    if (CDE < 80)
                    {
                        dotD.x = (dotC.x + dotE.x) / 2;
                        dotD.fx = (dotC.fx + dotE.fx) / 2;
                        dotD.y = (dotC.y + dotE.y) / 2;
                        dotD.fy = (dotC.fy + dotE.fy) / 2;
                    }
                }
                if ((DE > 8))
                {
                    if((CD < 8))
                    {
                        float tempX;
                        float tempY;
                        // A long last step after a short one moves E to 0.2 right of D, with y on
                        // the C–D line just right of C.
                        tempX = (float)(dotD.x + dotD.fx / 128.0f) + 0.2f;
                        tempY = computeLineY2(dotC, dotD);
                        dotE.x = (int)tempX;
                        dotE.fx = (int)((tempX - dotE.x) * 128);
                        dotE.y = (int)tempY;
                        dotE.fy = (int)((tempY - dotE.y) * 128);
                    }
                }
                // All five points are written back and emitted. With five points at the end, judge
                // never ran on this stroke, so none of them were sent before.
                srcDots.Clear();
                srcDots.Add(dotA);
                srcDots.Add(dotB);
                srcDots.Add(dotC);
                srcDots.Add(dotD);
                srcDots.Add(dotE);
                effectDots.Add(dotA);
                effectDots.Add(dotB);
                effectDots.Add(dotC);
                effectDots.Add(dotD);
                effectDots.Add(dotE);
                return effectDots;
            }
            return effectDots;
        }
        
        // 集合中点超过5个点，连同新加入的点，调整最后3个点，
        // 将处理的点放入effectDots中
        private List<Dot> judgeend(List<Dot> effectDots, ref List<Dot> srcDots)
        {
            // Called with the end dot already appended and at least six points. Naming matches
            // judge (C, B, A, D, E in stream order), but here A, D and E are all settled and
            // emitted, because no later call will see them.
            int size = srcDots.Count; // dots集合的大小
            Dot dotA = srcDots.ElementAt(size-3);
            Dot dotB = srcDots.ElementAt(size-4);
            Dot dotC = srcDots.ElementAt(size-5);
            Dot dotD = srcDots.ElementAt(size-2);
            Dot dotE = srcDots.ElementAt(size-1);
            float CB = dis(dotC, dotB); // CB之间的距离
            float BA = dis(dotB, dotA); // BA之间的距离
            float AD = dis(dotA, dotD); // AD之间的距离
            float DE = dis(dotD, dotE); // DE之间的距离

            float CBA = angle(dotC, dotB, dotA); // 角CBA的度数
            float BAD = angle(dotB, dotA, dotD); // 角BAD的度数
            float ADE = angle(dotA, dotD, dotE); // 角ADE的度数

            float BC = slope(dotC, dotB); // BC之间的斜率
            float AB = slope(dotB, dotA); // AB之间的斜率
            float DA = slope(dotA, dotD); // DA之间的斜率
            float ED = slope(dotD, dotE); // ED之间的斜率

            // kind 21
            if((BA > 8) && (AD > 8))
            {
                // A far from both B and D, while B and D lie within 8 of each other, is a spike at
                // A. With opposite slope signs, A moves to the crossing of the C–B and D–E lines;
                // otherwise it moves to the midpoint of B and D.
                if(dis(dotB,dotD) < 8)
                {
                    if(((AB < 0) && (DA > 0)) || ((AB > 0) && (DA < 0)))
                    {
                        float tempX = computeCrossingDotX(ref dotC, ref dotB, ref dotD, ref dotE);
                        float tempY = computeCrossingDotY(ref dotC, ref dotB, ref dotD, ref dotE);

                        dotA.y = (int)tempY;
                        dotA.fy = (int)((tempY - dotA.y) * 128);
                        dotA.x = (int)tempX;
                        dotA.fx = (int)((tempX - dotA.x) * 128);
                    }
                    else
                    {
                        float BAx = dotB.x + dotB.fx / 128f;
                        float BAy = dotB.y + dotB.fy / 128f;
                        float DAx = dotD.x + dotD.fx / 128f;
                        float DAy = dotD.y + dotD.fy / 128f;
                        float Cx = (BAx + DAx) / 2;
                        float Cy = (BAy + DAy) / 2;
                        dotA.x = (int)Cx;
                        dotA.fx = (int)((Cx - dotA.x) * 128);
                        dotA.y = (int)Cy;
                        dotA.fy = (int)((Cy - dotA.y) * 128);
                    }
                }
            }
            // kind 22
            else if (BA < 8)
            {
                // A short step into A followed by a long jump and a short D–E gives A zero force
                // and the end type. Independently, a turn at A under 130 degrees moves A to the
                // midpoint of B and D, so both can apply. A BA of exactly 8 takes neither kind.
                if ((AD > 8) && (DE < 8))
                {
                    dotA.force = 0;
                    dotA.type = DotType.最后一个点;
                }
                if(BAD < 130)
                {
                    float BAx = dotB.x + dotB.fx / 128f;
                    float BAy = dotB.y + dotB.fy / 128f;
                    float DAx = dotD.x + dotD.fx / 128f;
                    float DAy = dotD.y + dotD.fy / 128f;
                    float Cx = (BAx + DAx) / 2;
                    float Cy = (BAy + DAy) / 2;
                    dotA.x = (int)Cx;
                    dotA.fx = (int)((Cx - dotA.x) * 128);
                    dotA.y = (int)Cy;
                    dotA.fy = (int)((Cy - dotA.y) * 128);
                }
            }
            // D is smoothed to the midpoint of A and E for a turn under 130 degrees when its steps
            // are both long or both short. A here is the already adjusted value, while AD, DE and
            // ADE come from the original points.
            if ((AD > 8) && (DE > 8))
            {
                if(ADE < 130)
                {
                    float ABx = dotA.x + dotA.fx / 128f;
                    float ABy = dotA.y + dotA.fy / 128f;
                    float DEx = dotE.x + dotE.fx / 128f;
                    float DEy = dotE.y + dotE.fy / 128f;
                    float Dx = (ABx + DEx) / 2;
                    float Dy = (ABy + DEy) / 2;
                    dotD.x = (int)Dx;
                    dotD.fx = (int)((Dx - dotD.x) * 128);
                    dotD.y = (int)Dy;
                    dotD.fy = (int)((Dy - dotD.y) * 128);
                }
            }
            else if (AD < 8)
            {
                if(DE < 8)
                {
                    if (ADE < 130)
                    {
                        float ABx = dotA.x + dotA.fx / 128f;
                        float ABy = dotA.y + dotA.fy / 128f;
                        float DEx = dotE.x + dotE.fx / 128f;
                        float DEy = dotE.y + dotE.fy / 128f;
                        float Dx = (ABx + DEx) / 2;
                        float Dy = (ABy + DEy) / 2;
                        dotD.x = (int)Dx;
                        dotD.fx = (int)((Dx - dotD.x) * 128);
                        dotD.y = (int)Dy;
                        dotD.fy = (int)((Dy - dotD.y) * 128);
                    }
                }
            }

            // A long final step after a short A–D pulls the end dot E to 0.2 right of D, with y on
            // the A–D line just right of A.
            if(DE > 8)
            {
                if (AD < 8)
                {
                    float tempX = (float)(dotD.x + dotD.fx / 128.0f) + 0.2f;
                    float tempY = computeLineY2(dotA, dotD);
                    dotE.x = (int)tempX;
                    dotE.fx = (int)((tempX - dotE.x) * 128);
                    dotE.y = (int)tempY;
                    dotE.fy = (int)((tempY - dotE.y) * 128);
                }
            }
            // The last three entries are replaced by A, D and E in their original order and
            // emitted; B and C are not written back, since earlier calls emitted them.
            srcDots.RemoveRange(size - 3, 3);
            srcDots.Add(dotA);
            srcDots.Add(dotD);
            srcDots.Add(dotE);
            effectDots.Add(dotA);
            effectDots.Add(dotD);
            effectDots.Add(dotE);
            return effectDots;
        }
        
        // 计算AB线段与CD线段的交叉点坐标X
        private float computeCrossingDotX(ref Dot p1, ref Dot p2, ref Dot q1, ref Dot q2)
        {
            // Returns the x of the crossing of the full lines through p1–p2 and q1–q2, not only of
            // the segments. For example, p1 (0,0), p2 (2,2), q1 (0,2) and q2 (2,0) give numerator
            // -8 and denominator -8, so x = 1. Parallel lines make the denominator zero, and float
            // division then gives infinity or NaN rather than throwing. The ref parameters are
            // only read.
            float x1 = (float)(p1.x + p1.fx / 128.0f);
            float y1 = (float)(p1.y + p1.fy / 128.0f);
            float x2 = (float)(p2.x + p2.fx / 128.0f);
            float y2 = (float)(p2.y + p2.fy / 128.0f);
            float x3 = (float)(q1.x + q1.fx / 128.0f);
            float y3 = (float)(q1.y + q1.fy / 128.0f);
            float x4 = (float)(q2.x + q2.fx / 128.0f);
            float y4 = (float)(q2.y + q2.fy / 128.0f);
            float fenzi = (x2 - x1) * (x3 - x4) * (y3 - y1) - x3 * (x2 - x1) * (y3 - y4) + x1 * (y2 - y1) * (x3 - x4);
            float fenmu = (y2 - y1) * (x3 - x4) - (x2 - x1) * (y3 - y4);
            float x = fenzi / fenmu;
            return x;
        }
        // 计算AB线段与CD线段的交叉点y坐标
        private float computeCrossingDotY(ref Dot p1, ref Dot p2, ref Dot q1, ref Dot q2)
        {
            // Mirrors computeCrossingDotX with the roles of x and y swapped; for the same four
            // points the numerator and denominator are both 8, so y = 1. Its denominator is the
            // negative of the x version's, so both are zero together for parallel lines.
            float x1 = (float)(p1.x + p1.fx / 128.0f);
            float y1 = (float)(p1.y + p1.fy / 128.0f);
            float x2 = (float)(p2.x + p2.fx / 128.0f);
            float y2 = (float)(p2.y + p2.fy / 128.0f);
            float x3 = (float)(q1.x + q1.fx / 128.0f);
            float y3 = (float)(q1.y + q1.fy / 128.0f);
            float x4 = (float)(q2.x + q2.fx / 128.0f);
            float y4 = (float)(q2.y + q2.fy / 128.0f);
            float fenzi = (y2 - y1) * (y3 - y4) * (x3 - x1) - y3 * (y2 - y1) * (x3 - x4) + y1 * (x2 - x1) * (y3 - y4);
            float fenmu = (x2 - x1) * (y3 - y4) - (y2 - y1) * (x3 - x4);
            float y = fenzi / fenmu;
            return y;
        }
        /// <summary>
        /// Extends the line through p1 and p2 and returns its y at x1 - 0.001, just left of p1. For
        /// example, p1 (2,2) and p2 (4,6) give slope 2, intercept -2 and 1.998. Equal x values
        /// leave the slope undefined, so p1's y minus 0.001 is returned instead.
        /// </summary>
        private float computeLineY1(Dot p1, Dot p2)
        {
            float ret = 0;
            float x1 = (float)(p1.x + p1.fx / 128.0f);    // X1
            float y1 = (float)(p1.y + p1.fy / 128.0f);     // Y1
            float x2 = (float)(p2.x + p2.fx / 128.0f);      // X2
            float y2 = (float)(p2.y + p2.fy / 128.0f);       // Y2
            if (x1 == x2)  // X1 == X2
            {
                ret = y1 - 0.001f;
            }
            else
            {
                float xi = (y1 - y2) / (x1 - x2);    // 线斜率
                float yi = y1 - xi * x1;         // 线截距
                float tep = x1 - 0.001f;
                ret = xi * tep + yi;
            }
            return ret;
        }
        /// <summary>
        /// Same as computeLineY1 but evaluated just right of p1, at x1 + 0.001, with p1's y plus
        /// 0.001 for a vertical pair; the same p1 (2,2) and p2 (4,6) give 2.002.
        /// </summary>
        private float computeLineY2(Dot p1, Dot p2)
        {
            float ret = 0;
            float x1 = (float)(p1.x + p1.fx / 128.0f);
            float y1 = (float)(p1.y + p1.fy / 128.0f);
            float x2 = (float)(p2.x + p2.fx / 128.0f);
            float y2 = (float)(p2.y + p2.fy / 128.0f);
            if (x1 == x2)
            {
                ret = y1 + 0.001f;
            }
            else
            {
                float xi = (y1 - y2) / (x1 - x2);
                float yi = y1 - xi * x1;
                float tep = x1 + 0.001f;
                ret = xi * tep + yi;
            }

            return ret;
        }
        /// <summary>
        /// Euclidean distance between the fixed-point positions, e.g. x 1 with fx 64 (1.5, 0) to
        /// (4.5, 4) is 5.
        /// </summary>
        private float dis(Dot p1, Dot p2) 
        {
            float ret = 0;
            float x1 = (float)(p1.x + p1.fx / 128.0f);
            float y1 = (float)(p1.y + p1.fy / 128.0f);
            float x2 = (float)(p2.x + p2.fx / 128.0f);
            float y2 = (float)(p2.y + p2.fy / 128.0f);

            ret = (float)Math.Sqrt(Math.Pow((x1 - x2), 2) + Math.Pow((y1 - y2), 2));// 欧氏距离
            return ret;
        }
        /// <summary>
        /// Angle at p2 between the rays to p1 and p3, from the arccos of their normalised dot
        /// product. It is in degrees with pi taken as 3.1415: about 180 for a straight run and
        /// about 90 for a right-angle turn. If p2 coincides with p1 or p3 the division is 0/0 and
        /// the result is NaN, and a cosine pushed past 1 by rounding also makes Math.Acos return
        /// NaN. Every comparison with NaN is false, so the callers' angle tests then never fire.
        /// </summary>
        private float angle(Dot p1, Dot p2, Dot p3)
        {
            float ret = 0;
            float x1 = (float)(p1.x + p1.fx / 128.0f);
            float y1 = (float)(p1.y + p1.fy / 128.0f);
            float x2 = (float)(p2.x + p2.fx / 128.0f);
            float y2 = (float)(p2.y + p2.fy / 128.0f);
            float x3 = (float)(p3.x + p3.fx / 128.0f);
            float y3 = (float)(p3.y + p3.fy / 128.0f);
            float x = x1 - x2;
            float y = y1 - y2;
            float xx = x3 - x2;
            float yy = y3 - y2;
            float m = x * xx + y * yy;
            float n = (float)Math.Sqrt(x * x + y * y);
            float o = (float)Math.Sqrt(xx * xx + yy * yy);
            float p = m / (n * o);
            ret = (float)Math.Acos(p) * 180f / 3.1415f;
            return ret;
        }
        /// <summary>
        /// Signed slope through the two points; adding 0.001 to the x difference keeps a vertical
        /// pair finite, e.g. a rise of 2 with equal x gives 2000. For equal x the sign follows y1 -
        /// y2, so the order of the points decides it. The callers that use the result compare only
        /// its sign with zero.
        /// </summary>
        private float slope(Dot p1, Dot p2)
        {
            float ret = 0;
            float x1 = (float)(p1.x + p1.fx / 128.0f);
            float y1 = (float)(p1.y + p1.fy / 128.0f);
            float x2 = (float)(p2.x + p2.fx / 128.0f);
            float y2 = (float)(p2.y + p2.fy / 128.0f);

            ret = (y1 - y2) / (x1 - x2 + 0.001f);
            
            return ret;
        }
    }
}

/*
 * Scratch MonoBehaviour. Update keeps a marker on a circle at the angle given by an Image's fill
 * amount. The other methods log experiments: list and object reference sharing, dictionary
 * enumeration order, List versus array fill timing, and rounds of disjoint pairings among six
 * participants. DO and DOT both read and advance tempCount, so which branch runs depends on how
 * many calls either method has had.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class test : MonoBehaviour
{
    public Image image;
    public RectTransform point;

    public int radius;

    int tempCount = 0;

    List<int> tempList = new List<int>();
    Dictionary<int, List<int>> dic = new Dictionary<int, List<int>>();

    List<tc> tempListT = new List<tc>();
    Dictionary<int, List<tc>> dicT = new Dictionary<int, List<tc>>();

    private class tc
    {
        public int num;
    }

    /// <summary>
    /// Hides the marker when fill is 0. Otherwise it places the marker radius units from the
    /// centre, on a circle that starts at the top (90°) and turns counter-clockwise as fill grows.
    /// </summary>
    void updatePoint()
    {
        if (image == null)
        {
            return;
        }

        float fill = image.fillAmount;

        if (fill == 0f)
        {
            point.gameObject.SetActive(false);
            return;
        }

        point.gameObject.SetActive(true);

        // For fill 0.25 the angle is 0.25*360+90 = 180°, so x = -radius and y ≈ 0, which is the
        // left side of the circle.
        double x = radius * System.Math.Cos((fill * 360 + 90) * System.Math.PI / 180);
        double y = radius * System.Math.Sin((fill * 360 + 90) * System.Math.PI / 180);
        point.localPosition = new Vector3((float)x, (float)y, 0);
    }

    private void Update()
    {
        updatePoint();
    }

    private void OnGUI()
    {
        if (GUILayout.Button("1111111111111111111111"))
        {
        }
    }

    /// <summary>
    /// The first call stores a new 1,2,3 list under key 0. The second call appends 3,2,1 to that
    /// same list and stores it again under key 1. Both keys then share one six-item list, so both
    /// logs print 3|2|1.
    /// </summary>
    void DO()
    {
        if (tempCount == 0)
        {
            tempList = new List<int>() { 1, 2, 3 };
            dic.Add(0, tempList);
            Debug.Log(dic[0][0] + "|" + dic[0][1] + "|" + dic[0][2]);
        }
        else if (tempCount == 1)
        {
            tempList.Add(3);
            tempList.Add(2);
            tempList.Add(1);
            dic.Add(1, tempList);

            Debug.Log(dic[0][3] + "|" + dic[0][4] + "|" + dic[0][5]);
            Debug.Log(dic[1][3] + "|" + dic[1][4] + "|" + dic[1][5]);
        }

        tempCount++;
    }

    private void DOC()
    {
        tc tc1 = new tc();
        tc1.num = 1;
        // tc2 refers to the same object as tc1, so the log prints 2,2.
        tc tc2 = tc1;
        tc2.num = 2;

        Debug.LogFormat("{0},{1}", tc1.num, tc2.num);

        List<tc> tcList1 = new List<tc>();
        for (int i = 0; i < 2; i++)
        {
            tc tc = new tc();
            tc.num = i;
            tcList1.Add(tc);
        }
        List<tc> tctList2 = new List<tc>();

        for (int i = 0; i < tcList1.Count; i++)
        {
            // Only references are copied, so the changes through tctList2 show in tcList1 and the
            // log prints 3,4.
            tctList2.Add(tcList1[i]);
        }

        tctList2[0].num = 3;
        tctList2[1].num = 4;

        Debug.LogFormat("{0},{1}", tcList1[0].num, tcList1[1].num);
    }

    /// <summary>
    /// Same experiment as DO, with tc objects. The second call appends to the same tempListT, so
    /// dicT[0] and dicT[1] are one list, and both logs print 3|2|1.
    /// </summary>
    void DOT()
    {
        if (tempCount == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                tc tc = new tc();
                tc.num = i;
                tempListT.Add(tc);
            }
            dicT.Add(0, tempListT);
            Debug.Log(dicT[0][0].num + "|" + dicT[0][1].num + "|" + dicT[0][2].num);
        }
        else if (tempCount == 1)
        {
            for (int i = 0; i < 3; i++)
            {
                tc tc = new tc();
                tc.num = 3 - i;
                tempListT.Add(tc);
            }
            dicT.Add(1, tempListT);

            Debug.Log(dicT[0][3].num + "|" + dicT[0][4].num + "|" + dicT[0][5].num);
            Debug.Log(dicT[1][3].num + "|" + dicT[1][4].num + "|" + dicT[1][5].num);
        }

        tempCount++;
    }


    public void OpenWindow()
    {
        int count = 6;
        Dictionary<int, List<int>> tempDic1 = new Dictionary<int, List<int>>();
        Dictionary<int, List<int>> tempDic2 = new Dictionary<int, List<int>>();
        List<int> tL = new List<int>();
        for (int i = 0; i < count; i++)
        {
            tL.Add(i);

            // After these loops, tempDic2 maps each of 0..5 to the other five indices; for
            // example, tempDic2[3] is 0,1,2,4,5.
            for (int j = i + 1; j < count; j++)
            {
                if (tempDic1.ContainsKey(i))
                {
                    tempDic1[i].Add(j);
                }
                else
                {
                    List<int> t = new List<int>();
                    t.Add(j);
                    tempDic1.Add(i, t);
                }

                if (tempDic2.ContainsKey(i))
                {
                    tempDic2[i].Add(j);
                }
                else
                {
                    List<int> t = new List<int>();
                    t.Add(j);
                    tempDic2.Add(i, t);
                }
                if (tempDic2.ContainsKey(j))
                {
                    tempDic2[j].Add(i);
                }
                else
                {
                    List<int> t = new List<int>();
                    t.Add(i);
                    tempDic2.Add(j, t);
                }
            }
        }

        // Each round i yields three pairs. For i = 0 that is 0|1, then 5 with 2 (5+2-2 = 5,
        // divisible by 5), then 4 with 3 (5 is already placed), logging "0|1 5|2 4|3".
        for (int i = 0; i < count - 1; i++)
        {
            List<int> tL2 = new List<int>();
            string str = string.Empty;
            for (int j = 0; j < 3; j++)
            {
                // Participant 0 meets i+1 in round i. The pair is struck from tempDic2 in both
                // directions, so later searches no longer offer it.
                if (j == 0)
                {
                    str += $"{j}|{i + 1}";
                    tL2.Add(j);
                    tL2.Add(i + 1);
                    tempDic2[j].Remove(i + 1);
                    tempDic2[i + 1].Remove(j);
                }
                else
                {
                    // Takes the highest-numbered participant not yet placed this round and pairs
                    // it with the remaining partner whose positions (num-1)+(temp-1) sum to 2*i
                    // modulo count-1. If none qualifies, that slot adds nothing.
                    int num = GetTheReject(tL, tL2);
                    var tempList = tempDic2[num];
                    for (int k = tempList.Count - 1; k >= 0; k--)
                    {
                        int temp = tempList[k];
                        // C# % keeps the sign of the left operand, so a negative difference such
                        // as -5 also gives 0 and passes.
                        if (!tL2.Contains(temp) && (num + temp - 2 - 2 * i) % (count - 1) == 0)
                        {
                            str += " " + num + "|" + temp;
                            tL2.Add(num);
                            tL2.Add(temp);
                            tempDic2[num].Remove(temp);
                            tempDic2[temp].Remove(num);
                            break;
                        }
                    }
                }
            }
            Debug.Log(str);
        }
    }

    /// <summary>
    /// Scans originL from the end and returns the first value missing from eL. If every value is
    /// present it returns 0, which is also a valid participant.
    /// </summary>
    int GetTheReject(List<int> originL, List<int> eL)
    {
        for (int i = originL.Count - 1; i >= 0; i--)
        {
            if (!eL.Contains(originL[i]))
            {
                return originL[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// Dictionary enumeration order is not guaranteed, so the four logs show whatever order the
    /// dictionary yields after removing key 2 and adding 11 and 12.
    /// </summary>
    void DoDicOrder()
    {
        SortedDictionary<int, int> dic = new SortedDictionary<int, int>();

        Dictionary<int, int> dic1 = new Dictionary<int, int>();

        for (int i = 0; i < 10; i++)
        {
            dic1.Add(i, i);
        }

        OutPutDic(dic1);

        dic1.Remove(2);
        OutPutDic(dic1);
        dic1.Add(11, 11);
        OutPutDic(dic1);

        dic1.Add(12, 12);
        OutPutDic(dic1);
    }

    void OutPutDic(Dictionary<int, int> dic)
    {
        string str = string.Empty;
        foreach (var item in dic)
        {
            str += "|" + item.Value;
        }
        Debug.Log(str);
    }

    /// <summary>
    /// Logs elapsed DateTime ticks (100 ns units) for filling 10000 ints, first through List.Add
    /// and then by array index.
    /// </summary>
    void DoTestListArray()
    {
        var tempData = System.DateTime.UtcNow.Ticks;
        List<int> list = new List<int>();
        for (int i = 0; i < 10000; i++)
        {
            list.Add(i);
        }
        Debug.Log(System.DateTime.UtcNow.Ticks - tempData);

        tempData = System.DateTime.UtcNow.Ticks;
        int[] list2 = new int[10000];
        for (int i = 0; i < 10000; i++)
        {
            list2[i] = i;
        }
        Debug.Log(System.DateTime.UtcNow.Ticks - tempData);
    }
}

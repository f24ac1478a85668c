using System;
using System.Collections.Generic;

using UnityEngine;

public static class FunctionUtility
{
    /// <summary>
    /// Formats minutes as hours:minutes. For example, 135 gives "2:15" and 60 gives "1:00"; hours
    /// are not padded or wrapped, so 1500 gives "25:00".
    /// </summary>
    public static string FromMinToHour(int _min)
    {
        int hour = _min / 60;
        int min = _min - hour * 60;
        string minString = string.Empty;
        if (min == 0)
        {
            minString = "00";
        }
        else
        {
            minString = min.ToString("D2");
        }
        string _hour = hour.ToString() + ":" + minString.ToString();
        return _hour;
    }

    /// <summary>
    /// For example, 90061 gives 1天1小时1分钟1秒, using the localized units. Zero days, hours or minutes
    /// are left out, but seconds are always appended, so 3600 gives 1小时0秒.
    /// </summary>
    public static string FormatTime(int seconds)
    {
        string time = string.Empty;

        int days = seconds / (24 * 3600);
        int hours = (seconds - (days * 3600 * 24)) / 3600;
        int minutes = (seconds - (days * 3600 * 24) - (hours * 3600)) / 60;
        int second = seconds - (days * 3600 * 24) - (hours * 3600) - (minutes * 60);

        if (days >= 1)
        {
            time = days.ToString() + StringUtility.Localize(20005400, "天");
        }

        if (hours >= 1)
        {
            time += hours.ToString() + StringUtility.Localize(20005401, "小时");
        }

        if (minutes >= 1)
        {
            time += minutes.ToString() + StringUtility.Localize(20005402, "分钟");
        }
        
        if (second >= 0)
        {
            time += second.ToString() + StringUtility.Localize(20005403, "秒");
        }

        return time;
    }

    /// <summary>
    /// Adds copies of go when the grid is shorter than its panel's clip height. For example, clip
    /// 450, cell 100 and HasCount 3 give FullNum 1.5, so two copies are made and the last one's BG
    /// is scaled to half height.
    /// </summary>
    public static void PathPanel(int HasCount, UIGrid uigrid, GameObject go, List<GameObject> result)
    {
        // The grid's direct parent must carry a UIPanel; w of its clip region is used as the
        // visible height.
        UIPanel uipanel = uigrid.gameObject.transform.parent.GetComponent<UIPanel>();
        Vector4 v = uipanel.finalClipRegion;
        float ftotalH = HasCount * uigrid.cellHeight;
        if (ftotalH < v.w)//当前的UiGrid没有把Panel填满
        {
            float FullNum = (v.w - ftotalH) * 1.0f / uigrid.cellHeight;//需要填充几个格
            int iResidue = Mathf.CeilToInt(FullNum);//向上取整 
            float floatResidue = FullNum - Mathf.FloorToInt(FullNum);//计算小数

            // The template is hidden in both branches. Copies of an inactive object start
            // inactive, so each one is activated below.
            go.SetActive(false);
            for (int i = 0; i < iResidue; i++)
            {
                GameObject child = GameObject.Instantiate(go) as GameObject;
                child.transform.parent = go.transform.parent.transform;
                child.transform.localPosition = go.transform.localPosition;
                child.transform.localRotation = Quaternion.identity;
                child.transform.localScale = go.transform.localScale;
                child.name = "ZZZZZZ" + (i + 1);
                if (i == iResidue - 1)
                {
                    Transform _t = child.transform.FindChild("BG");
                    if (_t != null)
                    {
                        _t.localScale = new Vector3(_t.localScale.x, _t.localScale.y * floatResidue, _t.localScale.z);
                    }
                }
                child.SetActive(true);
                // Copies are appended to result; the list is not cleared here.
                result.Add(child);
            }
        }
        else
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Returns false when the network is unreachable and true otherwise. The notice is shown only
    /// if a UIRoot exists, but false is returned either way.
    /// </summary>
    public static bool IsBreakWWW()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIRoot root = GameObject.FindObjectOfType<UIRoot>();

            if (root != null)
            {
                string str = StringUtility.Localize(20000020, "提示");
                string str2 = StringUtility.Localize(20000236, "无法连接网络，请检查设置后重新进入游戏");

                UIMessageBox.ShowMessageOk(str, str2, root.gameObject, "OnConfirmExit", null);
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns an empty list for a null go; go must have a parent. Copies sit at the parent's
    /// origin with unit scale and are named strname plus a three-digit index, e.g. Item000.
    /// </summary>
    public static List<GameObject> CreateAnyGameObject(GameObject go, String strname, int iNum)
    {
        List<GameObject> Lstobj = new List<GameObject>();
        Lstobj.Clear();

        if (go == null)
        {
            return Lstobj;
        }

        for (int i = 0; i < iNum; i++)
        {
            GameObject obj = GameObject.Instantiate(go) as GameObject;

            obj.transform.parent = go.transform.parent.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            obj.name = string.Format(strname + "{0:D3}", i);
            Lstobj.Add(obj);
        }

        return Lstobj;
    }

    /// <summary>
    /// Assigns rather than adds, so any earlier onPress handler on this button is replaced.
    /// </summary>
    public static void AddEventToButton(UIButton btn, UIEventListener.BoolDelegate fun)
    {
        if (null == btn)
        {
            return;
        }

        UIEventListener.Get(btn.gameObject).onPress = fun;
    }

    #region 计算两圆交点

    /// <summary>
    /// Tolerance for every floating comparison in the circle intersection code.
    /// </summary>
    const double ZERO = 1e-9;
    struct Point
    {
        public double X, Y;
    };

    struct Circle
    {
        public Point Center;
        public double Radius;

        public double X
        {
            get
            {
                return Center.X;
            }
            set
            {
                Center.X = value;
            }
        }

        public double Y
        {
            get
            {
                return Center.Y;
            }
            set
            {
                Center.Y = value;
            }
        }
    };

    static bool double_equals(double a, double b)
    {
        return Math.Abs(a - b) < ZERO;
    }

    static double distance_sqr(Point a, Point b)
    {
        return (a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y);
    }

    static double distance(Point a, Point b)
    {
        return Math.Sqrt(distance_sqr(a, b));
    }

    /// <summary>
    /// Returns -1 for identical circles and 0 when they do not meet. It returns 1 with points[0]
    /// set for tangency, and 2 with both points set. Each point is an angle on circle 0: the cosine
    /// comes from a quadratic, and the sine starts positive.
    /// </summary>
    static int insect(Circle[] circles, Point[] points)
    {
        double d, a, b, c, p, q, r;
        double[] cosValue = new double[2];
        double[] sinValue = new double[2];

        if (double_equals(circles[0].Center.X, circles[1].Center.X)
            && double_equals(circles[0].Center.Y, circles[1].Center.Y)
            && double_equals(circles[0].Radius, circles[1].Radius))
        {
            return -1;
        }

        d = distance(circles[0].Center, circles[1].Center);

        // Concentric circles with different radii end here, because a distance of 0 is below the
        // radius difference.
        if (d > circles[0].Radius + circles[1].Radius || d < Math.Abs(circles[0].Radius - circles[1].Radius))
        {
            return 0;
        }

        a = 2.0 * circles[0].Radius * (circles[0].Center.X - circles[1].Center.X);
        b = 2.0 * circles[0].Radius * (circles[0].Center.Y - circles[1].Center.Y);
        c = circles[1].Radius * circles[1].Radius - circles[0].Radius * circles[0].Radius - distance_sqr(circles[0].Center, circles[1].Center);
        p = a * a + b * b;
        q = -2.0 * a * c;

        if (double_equals(d, circles[0].Radius + circles[1].Radius) || double_equals(d, Math.Abs(circles[0].Radius - circles[1].Radius)))
        {
            cosValue[0] = -q / p / 2.0;
            sinValue[0] = Math.Sqrt(1 - cosValue[0] * cosValue[0]);

            points[0].X = circles[0].Radius * cosValue[0] + circles[0].Center.X;
            points[0].Y = circles[0].Radius * sinValue[0] + circles[0].Center.Y;

            // Sqrt only gives the upper point; if that point is not on circle 1, the lower one is
            // used.
            if (!double_equals(distance_sqr(points[0], circles[1].Center), circles[1].Radius * circles[1].Radius))
            {
                points[0].Y = circles[0].Center.Y - circles[0].Radius * sinValue[0];
            }

            return 1;
        }

        r = c * c - b * b;
        cosValue[0] = (Math.Sqrt(q * q - 4.0 * p * r) - q) / p / 2.0;
        cosValue[1] = (-Math.Sqrt(q * q - 4.0 * p * r) - q) / p / 2.0;
        sinValue[0] = Math.Sqrt(1 - cosValue[0] * cosValue[0]);
        sinValue[1] = Math.Sqrt(1 - cosValue[1] * cosValue[1]);

        points[0].X = circles[0].Radius * cosValue[0] + circles[0].Center.X;
        points[1].X = circles[0].Radius * cosValue[1] + circles[0].Center.X;

        points[0].Y = circles[0].Radius * sinValue[0] + circles[0].Center.Y;
        points[1].Y = circles[0].Radius * sinValue[1] + circles[0].Center.Y;

        if (!double_equals(distance_sqr(points[0], circles[1].Center), circles[1].Radius * circles[1].Radius))
        {
            points[0].Y = circles[0].Center.Y - circles[0].Radius * sinValue[0];
        }

        if (!double_equals(distance_sqr(points[1], circles[1].Center), circles[1].Radius * circles[1].Radius))
        {
            points[1].Y = circles[0].Center.Y - circles[0].Radius * sinValue[1];
        }

        // Both roots can give the same upper point when the intersections share an X. For example,
        // centers (0,0) and (8,0) with radius 5 both give (4,3), and reflecting across Center.Y
        // turns the second into (4,-3).
        if (double_equals(points[0].Y, points[1].Y) && double_equals(points[0].X, points[1].X))
        {
            if (points[0].Y > circles[0].Center.Y)
            {
                points[1].Y = 2.0 * circles[0].Center.Y - points[1].Y;
            }
            else
            {
                points[0].Y = 2.0 * circles[0].Center.Y - points[0].Y;
            }
        }

        return 2;
    }
    
    /// <summary>
    /// Points are unset for SAME and NON_INTERSECT, and mv2Point2 is unset for TANGENCY; precision
    /// drops from double to float on return.
    /// </summary>
    public static CfgDef.TwoCirclesResut GetTwoCirclesPoint(Vector2 v2Point1, Vector2 v2Point2, float fRadius1, float fRadius2)
    {
        CfgDef.TwoCirclesResut ret = new CfgDef.TwoCirclesResut();

        Circle[] circles = new Circle[2];
        Point[] points = new Point[2];

        circles[0].X = v2Point1.x;
        circles[0].Y = v2Point1.y;
        circles[0].Radius = fRadius1;

        circles[1].X = v2Point2.x;
        circles[1].Y = v2Point2.y;
        circles[1].Radius = fRadius2;

        switch (insect(circles, points))
        {
            case -1:
                ret.mType = CfgDef.TwoCirclesType.SAME;
                break;

            case 0:
                ret.mType = CfgDef.TwoCirclesType.NON_INTERSECT;
                break;


            case 1:
                ret.mType = CfgDef.TwoCirclesType.TANGENCY;
                ret.mv2Point1 = new Vector2((float)(points[0].X), (float)points[0].Y);
                break;


            case 2:
                ret.mType = CfgDef.TwoCirclesType.INTERSECT;
                ret.mv2Point1 = new Vector2((float)points[0].X, (float)points[0].Y);
                ret.mv2Point2 = new Vector2((float)points[1].X, (float)points[1].Y);
                break;
        }

        return ret;
    }
    #endregion
}

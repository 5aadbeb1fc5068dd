/*
 * An award table response holds a list of rows. Each row has an area, seven integers type1 to
 * type7, and seven integers named R1 through R501_999, all plain ints filled from JSON.
 */
using System.Collections.Generic;

public class ThemeActivityAwardDataResponse_5050
{
    public List<ThemeActivityAwardItemData> list;
}

public class ThemeActivityAwardItemData
{
    public int area;
    public int type1;
    public  int type2;
    public int type3;
    public int type4;
    public int type5;
    public  int type6;
    public int type7;
    public int R1;
    public int R2_3;
    public int R4_10;
    public int R11_50;
    public int R51_100;
    public int R101_500;
    public  int R501_999;
}

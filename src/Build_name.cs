/*
 * Building names plus a six-step build level scale that starts at 无 (0).
 */
using UnityEngine;

public enum Build_name
{
    主城,
    防御塔,
    拒马,
    哨兵塔,
    学校食堂,
    海底捞,
    高建国,
    猴子塔,
    训练生塔,
    军屯,
    粮仓,
}
public enum data_lv_build
{
    无,
    低,
    较低,
    中,
    较高,
    高,
}

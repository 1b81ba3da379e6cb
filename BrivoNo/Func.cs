using System;
using System.Reflection;
namespace BrivoNo
{
    /// <summary>
    /// 系统功能函数
    /// </summary>
    public static class Func
    {
        #region SetClass
        /// <summary>
        /// 设置类中名称为ParCls类的变量赋值为ChilCls
        /// </summary>
        /// <param name="ChilCls">设置的值</param>
        public static bool SetField<T1, T2>(ref T1 ParCls, T2 ChilCls)
        {
            // A null ParCls throws here.
            FieldInfo[] fields = ParCls.GetType().GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                // Compares with the static type T2, not ChilCls's runtime type, so fields of a
                // base or interface type never match.
                if (fields[i].FieldType.Equals(typeof(T2)))
                {
                    object boxed = ParCls; // a struct is set boxed, then copied back
                    fields[i].SetValue(boxed, ChilCls);//设置子类变量值
                    ParCls = (T1)boxed;
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}

/*
 * Functions the implant grid's calculated columns call: FormatCellContent puts two column values
 * on two lines (the second left out when empty).
 */
using System;
using Telerik.Data.Expressions;

namespace RenbeLia
{
    public class CustomExpressionContext : ExpressionContext
    {
        public string FormatCellContent(object first, object second)
        {
            string a = Convert.ToString(first);
            string b = Convert.ToString(second);
            return string.IsNullOrEmpty(b) ? a : a + Environment.NewLine + b;
        }
    }
}

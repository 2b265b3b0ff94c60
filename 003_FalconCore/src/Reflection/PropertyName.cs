/*
 * Turns lambda expressions into member name strings. The generic For looks the property up through
 * Reflector and returns its bare name. The parameterless For walks the body itself: it joins
 * nested member accesses with dots, returns the method name for a call, and unwraps the Convert
 * node that boxing a value to object adds.
 */
using System;
using System.Linq.Expressions;

namespace Falcon.Core.Reflection
{
    public class PropertyName
    {
        /// <summary>
        /// This works through Reflector.GetProperty, so the member must be a property rather than a
        /// field or method, and only the outermost one is named: x =&gt; x.A.B returns "B".
        /// </summary>
        public static string For<T>(Expression<Func<T, object>> expression)
        {
            var memberInfo = Reflector.GetProperty(expression);
            return memberInfo.Name;
        }

        public static string For(Expression<Func<object>> expression)
        {
            var body = expression.Body;
            return GetMemberName(body);
        }

        private static string GetMemberName(Expression expression)
        {
            if (expression is MemberExpression)
            {
                var memberExpression = (MemberExpression)expression;

                // Each level whose inner expression is another member access adds its name after a
                // dot, so a chain A.B.C yields "A.B.C". The chain ends at the first member whose
                // owner is not itself a member access.
                if (memberExpression.Expression.NodeType ==
                    ExpressionType.MemberAccess)
                {
                    return String.Format
                    (
                        "{0}.{1}",
                        GetMemberName(memberExpression.Expression),
                        memberExpression.Member.Name
                    );
                }
                return memberExpression.Member.Name;
            }

            // For a call only the method's name is returned; its target and arguments are not
            // included.
            if (expression is MethodCallExpression)
            {
                var methodCallExpression =
                    (MethodCallExpression)expression;
                return methodCallExpression.Method.Name;
            }

            if (expression is UnaryExpression)
            {
                var unaryExpression = (UnaryExpression)expression;

                // Only Convert is unwrapped. Any other unary node, such as a negation, is rejected
                // with the same error as an unsupported expression.
                if (unaryExpression.NodeType != ExpressionType.Convert)
                    throw new Exception(String.Format("Error reflecting PropertyName for expression: {0}", expression));

                return GetMemberName(unaryExpression.Operand);
            }

            // Constants, binary expressions and every other node kind end here.
            throw new Exception(String.Format("Error reflecting PropertyName for expression: {0}", expression));
        }
    }
}

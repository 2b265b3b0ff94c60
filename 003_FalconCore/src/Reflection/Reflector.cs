/*
 * Extracts reflection metadata for methods, constructors, members, properties and fields from
 * lambda expressions. Each public overload forwards its lambda to GetMethodInfo or GetMemberInfo;
 * GetConstructor calls Find directly. Find looks only at the top of the lambda body, stepping past
 * one unary wrapper such as the Convert added when a value is boxed to object, and casts the
 * result to the expected node type. A missing or mismatched node raises ArgumentException naming
 * the expression parameter.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Falcon.Core.Reflection
{
    public static class Reflector
    {
        /// <summary>
        /// Returns method info for the given property expression
        /// <code>
        /// Reflector.GetMethod&lt;User&gt;(u => u.GetFullName())
        /// </code>
        /// </summary>
        public static MethodInfo GetMethod<T>(Expression<Func<T, object>> expression)
        {
            return GetMethodInfo(expression);
        }

        /// <summary>
        /// Returns method info for the given property expression
        /// </summary>
        public static MethodInfo GetMethod<T>(Expression<Action<T>> expression)
        {
            // The Action overloads accept void methods, which cannot form the body of a lambda
            // that returns object.
            return GetMethodInfo(expression);
        }

        public static MethodInfo GetMethod(Expression<Func<object>> expression)
        {
            return GetMethodInfo(expression);
        }

        public static MethodInfo GetMethod(Expression<Action> expression)
        {
            return GetMethodInfo(expression);
        }

        /// <summary>
        /// The body is expected to be a bare new expression, such as () =&gt; new Foo(1); the
        /// constructor returned is the overload that expression binds to.
        /// </summary>
        public static ConstructorInfo GetConstructor(Expression<Func<object>> expression)
        {
            var constructorExpression = Find<NewExpression>(expression);
            if (constructorExpression == null)
                throw new ArgumentException("Invalid constructor expression", "expression");

            return constructorExpression.Constructor;
        }

        public static MemberInfo GetMember<T>(Expression<Func<T, object>> expression)
        {
            // A MemberExpression refers to either a property or a field, so this overload accepts
            // both kinds.
            return GetMemberInfo<MemberInfo>(expression, "Invalid member expression");
        }

        public static MemberInfo GetMember(Expression<Func<object>> expression)
        {
            return GetMemberInfo<MemberInfo>(expression, "Invalid member expression");
        }

        public static PropertyInfo GetProperty<T>(Expression<Func<T, object>> expression)
        {
            return GetMemberInfo<PropertyInfo>(expression, "Invalid property expression");
        }

        public static PropertyInfo GetProperty(Expression<Func<object>> expression)
        {
            return GetMemberInfo<PropertyInfo>(expression, "Invalid property expression");
        }

        public static FieldInfo GetField<T>(Expression<Func<T, object>> expression)
        {
            return GetMemberInfo<FieldInfo>(expression, "Invalid field expression");
        }

        public static FieldInfo GetField(Expression<Func<object>> expression)
        {
            return GetMemberInfo<FieldInfo>(expression, "Invalid field expression");
        }

        private static MethodInfo GetMethodInfo(LambdaExpression expression)
        {
            // Only the top-level body is inspected. x => x.A().B() yields B, while x => Foo(x) + 1
            // has an addition at the top and throws.
            var methodCallExpression = Find<MethodCallExpression>(expression);
            if (methodCallExpression == null)
                throw new ArgumentException("Invalid method call expression", "expression");

            return methodCallExpression.Method;
        }

        private static T GetMemberInfo<T>(LambdaExpression expression, string message) where T : MemberInfo
        {
            var memberExpression = Find<MemberExpression>(expression);
            if (memberExpression == null)
                throw new ArgumentException(message, "expression");

            // A member can be found yet be of the wrong kind. GetProperty on x => x.SomeField gets
            // null from this cast and throws the same message as when no member is found.
            var result = memberExpression.Member as T;
            if (result == null)
                throw new ArgumentException(message, "expression");

            return result;
        }

        private static T Find<T>(LambdaExpression expression) where T : Expression
        {
            var body = expression.Body;
            // At most one unary layer is removed. With x => (object)(long)x.Count the outer
            // Convert is stripped but the inner one remains, so no member is found.
            var unaryExpression = body as UnaryExpression;

            return ((unaryExpression != null) ? unaryExpression.Operand : body) as T;
        }
    }
}

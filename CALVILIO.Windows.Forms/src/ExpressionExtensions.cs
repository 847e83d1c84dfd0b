/*
 * Turns a property lambda into a path string, for example x => x.Orders[0].Total into
 * "Orders[0].Total". ToPropertyPathFrom dispatches on the node type and recurses through member
 * chains, int indexers, array indexes, conversions and constants; any other node throws
 * ArgumentException.
 */
using System;
using System.Linq.Expressions;
using CALVILIO.Common.Extensions;

namespace CALVILIO.Windows.Forms
{
    public static class ExpressionExtensions
    {
        public static string ToPropertyPath<T>(this Expression<Func<T, object>> expression)
        {
            return ToPropertyPathFrom( expression.Body );
        }

        private static string ToPropertyPathFrom(Expression expression)
        {
            switch ( expression.NodeType )
            {
                case ( ExpressionType.MemberAccess ):
                    return OnMemberAccess( expression );
                case ( ExpressionType.Call ):
                    return OnMethodCall( ( MethodCallExpression ) expression );
                case ( ExpressionType.ArrayIndex ):
                    return OnArrayIndex( expression );
                case ( ExpressionType.Convert ):
                    return OnConvert( expression );
                case ( ExpressionType.Constant ):
                    return OnConstant( expression );
            }

            throw new ArgumentException( "The type of expression {0} is not supported".FormatWith( expression.NodeType ) );
        }

        private static string OnConstant(Expression expression)
        {
            // Constant indexer arguments are written as their ToString text, so 0 gives "0".
            return ( ( ConstantExpression ) expression ).Value.ToString();
        }

        private static string OnConvert(Expression expression)
        {
            return ToPropertyPathFrom( ( ( UnaryExpression ) expression ).Operand );
        }

        /// <summary>
        /// This cuts the expression text after its first dot, so "x.Items[0]" becomes "Items[0]".
        /// </summary>
        private static string OnArrayIndex(Expression expression)
        {
            var result = expression.ToString();

            return result.Substring( result.IndexOf( "." ) + 1 );
        }

        private static string OnMethodCall(MethodCallExpression call)
        {
            var method = call.Method;
            var parameters = call.Method.GetParameters();
            // Only indexers with a single Int32 argument are accepted; string-keyed indexers
            // throw.
            if ( parameters.Length != 1 || parameters[ 0 ].ParameterType != typeof( Int32 ) || method.Name != "get_Item" )
            {
                throw new ArgumentException( "The only method call supported is get_Item(Int32 index), i.e., indexers." );
            }

            var indexerExpression = call.Arguments[ 0 ];
            var objectExpresssion = call.Object;

            return string.Format( "{0}[{1}]",
                                  ToPropertyPathFrom( objectExpresssion ),
                                  ToPropertyPathFrom( indexerExpression ) );
        }

        /// <summary>
        /// Tracing x.Orders[0].Total: a Convert to object is unwrapped first. Total's target is the
        /// get_Item call, which recurses. x.Orders has the parameter as its target, so its text
        /// "x.Orders" is cut to "Orders", and the result is "Orders[0].Total".
        /// </summary>
        private static string OnMemberAccess(Expression expression)
        {
            var member = ( MemberExpression ) expression;
            if ( member.Expression != null &&
                 ( member.Expression.NodeType == ExpressionType.Call || member.Expression.NodeType == ExpressionType.MemberAccess ) )
            {
                return ToPropertyPathFrom( member.Expression ) + "." + member.Member.Name;
            }

            var result = expression.ToString();

            return result.Substring( result.IndexOf( "." ) + 1 );
        }
    }
}

/*
 * Runs a call written as text, such as Add(1, 2), against a GameExpr instance through reflection:
 * the text is split into a method name and comma-separated arguments, each argument is converted
 * to int or float when the matching parameter has that type, and the public instance method of
 * that name is invoked. Other parameter types receive the trimmed argument text as a string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using GameBase;
using TEngine;

namespace Mellenex.Api
{
    public class ApiExpr : Singleton<ApiExpr>
    {
        private GameExpr mGameExpr;
        private Type mGameExprType;

        protected override void Init()
        {
            // 动态执行Expr的基类
            mGameExpr = new GameExpr();
            mGameExprType = mGameExpr.GetType();
        }

        public override void Dispose()
        {
            mGameExpr = null;
        }

        public static object RunExpr(string methodCall)
        {
            // The GameExpr is made again when Dispose has cleared it, so calls after Dispose still
            // work.
            if (Instance.mGameExpr == null)
            {
                Instance.mGameExpr = new GameExpr();
                Instance.mGameExprType = Instance.mGameExpr.GetType();
            }

            if (string.IsNullOrEmpty(methodCall))
            {
                return null;
            }

            // 去掉字符串中的换行
            string normalizedCommand = methodCall.Replace("\n", "").Replace("\r", "");
            // The first '(' and the first ')' bound the arguments, so arguments cannot contain
            // parentheses; a missing or misordered pair logs and returns null.
            int openParenIndex = normalizedCommand.IndexOf('(');
            int closeParenIndex = normalizedCommand.IndexOf(')');
            if (openParenIndex < 0 || closeParenIndex < 0 || openParenIndex >= closeParenIndex)
            {
                Log.Debug("无效的方法调用格式");
                return null;
            }

            // The name is everything before '(' with no trimming.
            string methodName = normalizedCommand.Substring(0, openParenIndex);
            string argsSection = normalizedCommand.Substring(openParenIndex + 1, closeParenIndex - openParenIndex - 1).Trim();
            List<object> parameters = new List<object>();
            if (argsSection.Length > 0)
            {
                int lastComma = 0;
                for (int i = 0; i < argsSection.Length; i++)
                {
                    // Commas split the arguments with no quoting, so Add(1, 2) gives "1" and "2",
                    // and a string argument cannot hold a comma.
                    if (argsSection[i] == ',')
                    {
                        parameters.Add(argsSection.Substring(lastComma, i - lastComma).Trim());
                        lastComma = i + 1;
                    }
                }

                parameters.Add(argsSection.Substring(lastComma).Trim()); // 添加最后一个参数
            }

            MethodInfo methodInfo = Instance.mGameExprType.GetMethod(methodName,
                BindingFlags.Public | BindingFlags.Instance);
            // An unknown name throws instead of returning null.
            if (methodInfo == null)
            {
                throw new ArgumentException("表达式执行异常 - Method '" + methodName + "' not found in type '" +
                                            Instance.mGameExprType.FullName + "'.");
            }

            // 获取方法的参数类型，转换传入的参数
            var methodParameters = methodInfo.GetParameters();
            for (int i = 0; i < parameters.Count; i++)
            {
                // int parsing uses the current culture while float uses the invariant one. More
                // arguments than parameters makes this indexing throw, and fewer makes Invoke
                // fail.
                if (methodParameters[i].ParameterType == typeof(int))
                {
                    parameters[i] = int.Parse(parameters[i].ToString());
                }
                else if (methodParameters[i].ParameterType == typeof(float))
                {
                    parameters[i] = float.Parse(parameters[i].ToString(), CultureInfo.InvariantCulture);
                }

                Log.Debug($"- {parameters[i]} (类型: {methodParameters[i].ParameterType})");
            }

            return methodInfo.Invoke(Instance.mGameExpr, parameters.ToArray());
        }

        public static void RunExpr(List<string> methodCalls)
        {
            // Calls run in list order and their results are dropped.
            foreach (var methodCall in methodCalls)
            {
                RunExpr(methodCall);
            }
        }
    }
}

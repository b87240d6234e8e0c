/*
 * Evaluates a postfix expression on a stack of doubles. Numbers and the variable are pushed, and
 * each operator pops its operands and pushes its result. The single value left at the end is the
 * result. For "x 2 ^ 1 +" at arg 3, the steps are: push 3, push 2, "^" gives 9, push 1, "+" gives
 * 10.
 */
using System;
using System.Collections.Generic;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Calculates an expression already turned into reverse Polish order (a list of Elem) for one
    /// value of its variable. It never throws: a wrong expression gives NaN, and division by zero
    /// or the log of a negative number give infinity or NaN, which the plots skip.
    /// </summary>
    public static class FunctionInterpreter
    {
        public static void Calculate(List<Elem> polish, double arg, ref double result)
        {
            Stack<double> stack = new Stack<double>();
            // NaN is set before any work, so each early return (null list, too few operands, an
            // unknown name) leaves the result as NaN.
            result = double.NaN;
            if (polish == null) return;
            foreach (Elem elem in polish)
            {
                switch (elem.Type)
                {
                    case Elem.Kind.Number: stack.Push(elem.Value); break;
                    case Elem.Kind.Variable: stack.Push(arg); break;
                    default:
                        // The length check stops multi-character strings that happen to be
                        // substrings, such as "+-", from counting as binary operators. Names
                        // longer than one character go to the one-operand branch.
                        if ("+-*/^".Contains(elem.Operation) && elem.Operation.Length == 1)
                        {
                            if (stack.Count < 2) return;
                            // The right operand is popped first because it was pushed last. For "x
                            // 2 -" with x = 5, b is 2 and a is 5, giving 3.
                            double b = stack.Pop(), a = stack.Pop();
                            switch (elem.Operation)
                            {
                                case "+": stack.Push(a + b); break;
                                case "-": stack.Push(a - b); break;
                                case "*": stack.Push(a * b); break;
                                case "/": stack.Push(a / b); break;
                                // Only "^" can reach this default, since just five single
                                // characters pass the test above.
                                default: stack.Push(Math.Pow(a, b)); break;
                            }
                        }
                        else
                        {
                            if (stack.Count < 1) return;
                            double a = stack.Pop();
                            switch (elem.Operation)
                            {
                                case "neg": stack.Push(-a); break;
                                case "sin": stack.Push(Math.Sin(a)); break;
                                case "cos": stack.Push(Math.Cos(a)); break;
                                case "tan": stack.Push(Math.Tan(a)); break;
                                case "asin": stack.Push(Math.Asin(a)); break;
                                case "acos": stack.Push(Math.Acos(a)); break;
                                case "atan": stack.Push(Math.Atan(a)); break;
                                case "exp": stack.Push(Math.Exp(a)); break;
                                case "ln": stack.Push(Math.Log(a)); break;
                                case "lg": stack.Push(Math.Log10(a)); break;
                                case "sqrt": stack.Push(Math.Sqrt(a)); break;
                                case "abs": stack.Push(Math.Abs(a)); break;
                                // An unrecognised name ends evaluation with the result left as
                                // NaN.
                                default: return;
                            }
                        }
                        break;
                }
            }
            // A stack not holding exactly one value means a malformed expression. For example, "1
            // 2" leaves two values, so the result stays NaN.
            if (stack.Count == 1) result = stack.Pop();
        }
    }
}

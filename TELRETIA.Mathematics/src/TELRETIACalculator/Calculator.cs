/*
 * Evaluates arithmetic text in two passes: a shunting-yard pass turns it into postfix, and a value
 * stack then reduces that postfix to a number. CountExpression runs both passes. Infix2Postfix
 * returns a list that mixes number strings and operator chars, and Postfix2Double reads that list
 * in order. Any exception raised on the way comes out as CalculatorException. A minus at the
 * start, or right after '(', becomes the unary operator '#'. GCD is a separate helper that the
 * fraction formats use to reduce a numerator and denominator.
 */
using System;
using System.Collections;
using System.Globalization;

namespace TELRETIA.Mathematics.TELRETIACalculator
{
	// Class providing methods for counting.
	// -------------------------------------

	public class Calculator
	{
		/// <summary>
		/// Returns 1 when s may go on top of stack operator f without popping it, which happens
		/// when f is '(' or when f is + or - and s is * or /. Every other pair returns -1, '#'
		/// included, so f is popped first.
		/// </summary>
		private static int comparePrio(char f, char s)
		{
			switch(f)
			{
				case '+':
				case '-':
					switch(s)
					{
						case '*':
						case '/':
							return 1;	// higher
						default:
							return -1;	// lower
					}
				case '(':
					return 1;	// higher
				case '*':
				case '/':
				default:
					return -1;	// lower
			}
		}

		/// <summary>
		/// Tells a binary minus from a unary one: true only when the last output item is a number
		/// string rather than an operator char.
		/// </summary>
		private static bool isLastNumber(ArrayList list)
		{
			if(list.Count == 0)
			{
				return false;
			}
			else
			{
				if(list[list.Count - 1].GetType().Name == "Char")
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		/// <summary>
		/// Characters other than digits, '.', ',', operators and parentheses match no case and are
		/// skipped, so "1 2" reads as 12. Example: "2+3*4" gives 2 3 4 * +, and "-3+4" gives 3 # 4
		/// +.
		/// </summary>
		protected static ArrayList Infix2Postfix(string infix, string separator)
		{
			ArrayList output							 = new ArrayList();
			ArrayList stackList							 = new ArrayList();
			string numBuffer							 = "";
			char prevChar								 = ' ';

			string	sep									 =  separator != null ? separator : "";
			// The caller's decimal separator is mapped to '.' before scanning, because
			// Postfix2Double parses numbers with en-US rules.
			if(sep.Length > 0)
				infix	= infix.Replace(sep,				 ".");
				

			foreach(char c in infix)
			{
				switch(c)
				{
						// Numbers
						// -------
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
					case '.':
					case ',':
						numBuffer				+= c;
						break;

						// Math operators
						// --------------
					case '*':
					case '/':
					case '+':
					case '-':
						// A pending number ends at an operator and is emitted before the operator
						// is placed.
						if(numBuffer.Length > 0)
						{
							output.Add(numBuffer);
							numBuffer			 = "";
						}

						if(stackList.Count == 0)
						{
							switch(c)
							{
								case '-':
									// With an empty stack, a minus after a number is subtraction,
									// while a minus at the start becomes the unary '#'.
									if(isLastNumber(output))
									{
										stackList.Add(c);
									}
									else
									{
										stackList.Add('#');
									}
									break;
								default:
									stackList.Add(c);
									break;
							}
						}
						else if((c == '-') && ((char)stackList[stackList.Count-1] == '('))
						{
							// A minus right after '(' is unary, as in (-2).
							if(prevChar != '(')
							{
								stackList.Add('-');
							}
							else
							{
								stackList.Add('#');
							}
						}
						else
						{
							if(stackList.Count > 0)
							{
								switch(comparePrio((char)stackList[stackList.Count - 1], c))
								{
									case 1:		// Operator is higher priority.
										stackList.Add(c);
										break;
									default:
										// Pops operators to the output until one ranks lower than
										// c or a '(' is reached; the '(' stays on the stack.
										while(stackList.Count > 0)
										{
											if((char)stackList[stackList.Count - 1] == '(')
											{
												switch(c)
												{
													case ')':
														stackList.RemoveAt(stackList.Count - 1);
														break;
												}
												break;
											}
											else
											{
												if(comparePrio((char)stackList[stackList.Count - 1], c) >= 1)
												{
													break;
												}
												output.Add(stackList[stackList.Count-1]);
												stackList.RemoveAt(stackList.Count - 1);
											}
										} // End while
										stackList.Add(c);
										break;
								} // End switch
							}
							else
							{
								stackList.Add(c);
							}
						} // End if
						break;

						// Parenthesses
						// ------------
					case '(':
						if(numBuffer.Length > 0)
						{
							output.Add(numBuffer);
							numBuffer			 = "";
						}
						stackList.Add(c);
						break;

					case ')':
						if(numBuffer.Length > 0)
						{
							output.Add(numBuffer);
							numBuffer			 = "";
						}

						// Moves operators to the output back to the matching '('. With no '(' on
						// the stack the index goes negative, and the exception surfaces from
						// CountExpression as CalculatorException.
						while((char)stackList[stackList.Count - 1] != '(')
						{
							char tC				 = (char)stackList[stackList.Count - 1];
							stackList.RemoveAt(stackList.Count - 1);
							output.Add(tC);
						}
						// Drops the '(' itself, so parentheses never reach the output.
						stackList.RemoveAt(stackList.Count - 1);
						break;
				} // End switch
				// prevChar tracks only recognized characters, so in "( -2)" the space is passed
				// over and the minus still counts as unary.
				if("0123456789.,*/+-()".IndexOf(c) >= 0)
					prevChar					 = c;
			} // For

			if(numBuffer.Length > 0)
			{
				output.Add(numBuffer);
			}

			// Remaining operators are flushed, top first.
			while(stackList.Count > 0) 
			{
				output.Add((char)stackList[stackList.Count-1]);
				stackList.RemoveAt(stackList.Count - 1);
			}
			return output;
		} // End of Infix2Postfix

		/// <summary>
		/// Each binary operator pops the right operand a and then the left operand b, so 7 3 -
		/// gives 4. '#' pops one value and negates it. Number strings are parsed with en-US rules,
		/// where '.' is the decimal point.
		/// </summary>
		protected static double Postfix2Double(ArrayList input, string separator)
		{
			ArrayList outputList						 = new ArrayList();
			for(int n = 0; n < input.Count; n++)
			{
				if(input[n].GetType().Name == "Char")
				{
					// Operator detected
					switch((char)input[n])
					{
						case ',':
						case '.':
							break;

						case '+':
						{
							double a						 = (double) outputList[outputList.Count - 1];
							outputList.RemoveAt				 (outputList.Count - 1);
							double b						 = (double) outputList[outputList.Count - 1];
							outputList.RemoveAt				 (outputList.Count - 1);
							double c						 = b + a;
							outputList.Add					 (c);
						}
							break;

						case '-':
						{
							double a						 = (double) outputList[outputList.Count - 1];
							outputList.RemoveAt				 (outputList.Count - 1);
							double b						 = (double) outputList[outputList.Count - 1];
							outputList.RemoveAt				 (outputList.Count - 1);
							double c						 = b - a;
							outputList.Add					 (c);
						}
							break;
						case '/':
						{
							double a						 = (double) outputList[outputList.Count - 1];
							outputList.RemoveAt				 (outputList.Count - 1);
							double b						 = (double) outputList[outputList.Count - 1];
							outputList.RemoveAt				 (outputList.Count - 1);
							// Division by zero follows double rules and yields infinity or NaN
							// instead of throwing.
							double c						 = b / a;
							outputList.Add					 (c);
						}
							break;

						case '*':
						{
							double a						 = (double) outputList[outputList.Count - 1];
							outputList.RemoveAt				 (outputList.Count - 1);
							double b						 = (double) outputList[outputList.Count - 1];
							outputList.RemoveAt				 (outputList.Count - 1);
							double c						 = b * a;
							outputList.Add					 (c);
						}
							break;

						case '#':
						{
							double a							 = (double) outputList[outputList.Count - 1];
							outputList.RemoveAt					 (outputList.Count - 1);
							double c							 = (double) - a;
							outputList.Add						 (c);
						}
							break;
					} // End switch
				}
				else
				{
					double text						 = Convert.ToDouble(input[n].ToString(), new CultureInfo("en-US", false).NumberFormat);
					outputList.Add					 (text);
				}
			} // For
			// The result is the bottom stack entry; an empty input makes this index fail.
			return (double)outputList[0];
		} // End of Postfix2Double

		public static double CountExpression(string expr, string separator)
		{
			// Converts the infix expression to postfix and evaluates the postfix form.
			ArrayList arrList							 = new ArrayList();
			double result							 = 0;
			try
			{
				arrList								 = Infix2Postfix(expr, separator);
				result								 = Postfix2Double(arrList, separator);
			}
			catch(Exception)
			{
				// Every failure, whether an unmatched parenthesis, too few operands or a bad
				// number, is rethrown as CalculatorException without the inner exception.
				throw new CalculatorException();
			}
			return result;
		} // End of CountExpression

		/// <summary>
		/// Euclid's algorithm on absolute values: GCD(12, 18) first takes b to 6 and then a to 0,
		/// returning 6. GCD(x, 0) returns |x|, and GCD(0, 0) returns 0. Math.Abs throws
		/// OverflowException for int.MinValue.
		/// </summary>
		public static int GCD (int a, int b)
		{
			a = Math.Abs(a);
			b = Math.Abs(b);
			while (a != 0 && b != 0)
			{
				if (a > b)
				{
					a %= b;
				}
				else
				{
					b %= a;
				}
			}
			if (a == 0)
			{
				return b;
			}
			else
			{
				return a;
			}
		} // End of GCD
	}
}

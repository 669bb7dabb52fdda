/*
 * Produces a one-time addition question and its answer: the operands are fixed in the constructor,
 * and the two getters expose them.
 */
using System;

namespace FENTEVEX.Services
{
    class HumanCheck
    {
        int first, second, sum;
        public HumanCheck()
        {
            Random random = new Random();
            // Next(1, 9) excludes its upper bound, so each operand is 1 to 8 and the sum is 2 to
            // 16. For operands 3 and 5, GetCheck returns " 3 + 5" and GetResult returns 8.
            first = random.Next(1, 9);
            second = random.Next(1, 9);
            sum = first + second;
        }

        public string GetCheck()
        {
            return $" {first} + {second}";
        }

        public int GetResult()
        {
            return sum;
        }
    }
}

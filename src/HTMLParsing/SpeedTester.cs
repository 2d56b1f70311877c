using System;
namespace HTMLParsing
{
	/// <summary>
	/// Класс для замера скорости выполнения определённого метода
	/// </summary>
	public class SpeedTester
	{
		public delegate void TestOperationHandler();
		/// <summary>
		/// Событие запуска операции для проверки
		/// </summary>
		public static event TestOperationHandler TestOperation;
		/// <summary>
		/// Запуск
		/// </summary>
		/// <param name="iteration">Количетсво испытаний</param>
		/// <returns>Результат решения (среднее время выполнения одной операции в мс)</returns>
		public static double Run(int iteration)
		{
			if( TestOperation == null || iteration < 1 )
			{
				// With no handler or fewer than one iteration the mean is 0, so the division below
				// never divides by zero.
				return 0;
			}
			long time = DateTime.Now.Ticks;
			for( int i = 0 ; i < iteration ; i++ )
			{
				TestOperation();
			}
			// Ticks are 100 ns each: 600000 ticks over 3 runs give 600000 / (3 * 10000) = 20 ms.
			return (DateTime.Now.Ticks - time) / ((double)iteration * TimeSpan.TicksPerMillisecond);
		}
	}
}

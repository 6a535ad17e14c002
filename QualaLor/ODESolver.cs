/*
 * Advances a system of first-order differential equations by one classic fourth-order Runge–Kutta
 * step of size dt. Delegate fd[i] returns component i's derivative from the time and the full
 * state.
 */
namespace QualaLor
{
    public class ODESolver
    {
        /// <summary>
        /// Resolve equações diferenciais usando Runge-Kutta 4
        /// </summary>
        public static double[] RungeKutta4(fdToR_RArray1DR[] fd, double[] x0, double t0, double dt)
        {
            int n = x0.Length;
            double[] k1 = new double[n];
            double[] k2 = new double[n];
            double[] k3 = new double[n];
            double[] k4 = new double[n];
            double t = t0;
            double[] x1i = new double[n];
            // Not a copy: the final loop updates x0 in place, and the caller's array is returned.
            double[] x1 = x0;

            for (int i = 0; i < n; i++)
                k1[i] = dt * fd[i](t, x1);

            for (int i = 0; i < n; i++)
                x1i[i] = x1[i] + k1[i] / 2;

            for (int i = 0; i < n; i++)
                k2[i] = dt * fd[i](t + dt / 2, x1i);

            for (int i = 0; i < n; i++)
                x1i[i] = x1[i] + k2[i] / 2;

            for (int i = 0; i < n; i++)
                k3[i] = dt * fd[i](t + dt / 2, x1i);

            for (int i = 0; i < n; i++)
                x1i[i] = x1[i] + k3[i];

            for (int i = 0; i < n; i++)
                k4[i] = dt * fd[i](t + dt, x1i);

            // Example with dx/dt = x, x0 = 1, dt = 0.1: the k values are 0.1, 0.105, 0.10525 and
            // 0.110525, which gives x = 1.1051708.
            for (int i = 0; i < n; i++)
                x1[i] += (k1[i] + 2 * k2[i] + 2 * k3[i] + k4[i]) / 6.0;

            return x1;
        }
    }
}

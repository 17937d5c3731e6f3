/*
 * Part of the sensor stand-in (not part of the program): the pseudo-terminal it answers on.
 * The stand-in keeps the slave side open itself, so the program may close and reopen the port,
 * and links the slave under a name that Mono's SerialPort.GetPortNames lists.
 */
using System;
using System.Runtime.InteropServices;

namespace SensorStandIn
{
    /// <summary>
    /// Opens a libc pseudo-terminal, sets its slave side raw and symlinks it at the given name.
    /// Read polls the master side and gives 0 on timeout or error. Write repeats until all bytes
    /// are out or a write fails. Dispose removes the link and closes both ends.
    /// </summary>
    public class Pty : IDisposable
    {
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern int poll(int[] fds, uint nfds, int timeout);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int symlink(string target, string link);
        [DllImport("libc")] static extern int unlink(string path);

        const int O_RDWR = 2, O_NOCTTY = 0x100, POLLIN = 1;
        int master = -1, slave = -1;
        public string SlavePath { get; private set; }
        public string Link { get; private set; }

        public Pty(string link)
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new InvalidOperationException("no pseudo-terminal: errno " + Marshal.GetLastWin32Error());
            SlavePath = Marshal.PtrToStringAnsi(ptsname(master));
            slave = open(SlavePath, O_RDWR | O_NOCTTY);
            byte[] tio = new byte[128];
            tcgetattr(slave, tio);
            cfmakeraw(tio);
            tcsetattr(slave, 0, tio);
            unlink(link);
            if (symlink(SlavePath, link) != 0)
                throw new InvalidOperationException("cannot link " + link + ": errno " + Marshal.GetLastWin32Error());
            Link = link;
        }

        /// <summary>Waits up to timeoutMs for bytes from the program; returns how many were read.</summary>
        public int Read(byte[] buf, int timeoutMs)
        {
            int[] pfd = { master, POLLIN };
            if (poll(pfd, 1, timeoutMs) <= 0 || (pfd[1] & (POLLIN << 16)) == 0)
                return 0;
            long n = (long)read(master, buf, (IntPtr)buf.Length);
            return n > 0 ? (int)n : 0;
        }

        public void Write(byte[] data)
        {
            int done = 0;
            while (done < data.Length)
            {
                byte[] part = new byte[data.Length - done];
                Array.Copy(data, done, part, 0, part.Length);
                long n = (long)write(master, part, (IntPtr)part.Length);
                if (n <= 0) return;
                done += (int)n;
            }
        }

        public void Dispose()
        {
            if (Link != null) unlink(Link);
            Link = null;
            if (slave >= 0) close(slave);
            if (master >= 0) close(master);
            slave = master = -1;
        }
    }
}

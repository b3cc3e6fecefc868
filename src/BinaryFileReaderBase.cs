/*
 * Reads fixed-offset fields out of a binary file. Each reader object holds a BinaryReader, the
 * file name, a base byte offset and a flag that says whether the stream stays open across reads.
 * Derived readers call OpenReader, CheckReader, SeekReader, a Read method and then CloseReader for
 * each field they read. With the flag false, the file is opened by name and closed again around
 * each field. With it true, opening and closing do nothing, so one stream is shared with child
 * readers.
 */
using System;
using System.IO;

namespace Syrofen.Water.Darwin.Designer.ResultReader
{
    public abstract class BinaryFileReaderBase
    {
        #region Fields
        /// <summary>
        /// Null until OpenReader opens the file by name, unless a parent reader supplies it;
        /// CloseReader sets it back to null.
        /// </summary>
        protected BinaryReader m_reader;

        /// <summary>
        /// Byte offset from the start of the file where this object's record begins; derived
        /// classes compute every field offset from it.
        /// </summary>
        protected long m_basePosition;

        protected string m_fileName;

        /// <summary>
        /// When true, OpenReader and CloseReader return without acting, so the stream survives the
        /// per-field close calls.
        /// </summary>
        protected bool m_openedExtended;

        protected const int SIZEOFINT = sizeof(int);

        protected const int SIZEOFFLOAT = sizeof(float);

        protected const int SIZEOFENUM = sizeof(int);

        protected const int SIZEOFCHAR = 1;
        #endregion

        #region Constructors
        public BinaryFileReaderBase(BinaryReader reader, string fileName, long basePosition, bool openedExtended)
        {
            m_reader = reader;
            m_fileName = fileName;
            m_basePosition = basePosition;
            m_openedExtended = openedExtended;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Both reading and seeking are required, because every field read starts with an absolute
        /// seek.
        /// </summary>
        protected void CheckReader()
        {
            if (m_reader == null)
            {
                throw new Exception("The file could not be read.");
            }

            if (!m_reader.BaseStream.CanRead || !m_reader.BaseStream.CanSeek)
            {
                throw new Exception("The file could not be read.");
            }
        }

        /// <summary>
        /// Only an IOException closes the reader before throwing; the other two failures leave the
        /// reader untouched.
        /// </summary>
        protected void SeekReader(long position, SeekOrigin seekOrigin)
        {
            try
            {
                m_reader.BaseStream.Seek(position, seekOrigin);
            }
            catch (IOException e)
            {
                CloseReader();
                throw new Exception("Seek failed while trying to read position " + position.ToString() + " from file.", e);
            }
            catch (NotSupportedException e)
            {
                throw new Exception("The seek operation is not supported.", e);
            }
            catch (ObjectDisposedException e)
            {
                throw new Exception("An error has occured while trying to seek used a disposed object.", e);
            }
        }

        protected int ReadInt32()
        {
            try
            {
                return m_reader.ReadInt32();
            }
            catch (EndOfStreamException e)
            {
                CloseReader();
                throw new Exception("The end of the stream was reached before finishing the read operation.", e);
            }
            catch (IOException e)
            {
                CloseReader();
                throw new Exception("An I/O exception has occured while trying to read from a file.", e);
            }
        }

        /// <summary>
        /// numChars counts characters, not bytes, so the bytes consumed depend on the reader's
        /// encoding; zero or a negative count returns an empty string without touching the stream.
        /// </summary>
        protected string ReadString(int numChars)
        {
            try
            {
                if (numChars <= 0)
                {
                    return string.Empty;
                }

                char[] s = m_reader.ReadChars(numChars);

                return new string(s);
            }
            catch (EndOfStreamException e)
            {
                CloseReader();
                throw new Exception("The end of the stream was reached before finishing the read operation.", e);
            }
            catch (IOException e)
            {
                CloseReader();
                throw new Exception("An I/O exception has occured while trying to read from a file.", e);
            }
        }

        protected float ReadSingle()
        {
            try
            {
                return m_reader.ReadSingle();
            }
            catch (EndOfStreamException e)
            {
                CloseReader();
                throw new Exception("The end of the stream was reached before finishing the read operation.", e);
            }
            catch (IOException e)
            {
                CloseReader();
                throw new Exception("An I/O exception has occured while trying to read from a file.", e);
            }
        }

        protected int ReadEnum()
        {
            return ReadInt32();
        }

        /// <summary>
        /// A reader that is already set is kept rather than replaced, so an object handed a live
        /// stream does not open a second one; exceptions from File.OpenRead propagate unchanged.
        /// </summary>
        protected void OpenReader()
        {
            if (m_openedExtended)
            {
                return;
            }

            if (m_fileName == null || m_fileName == "")
            {
                throw new Exception("Cannot open file.  No file name specified.");
            }

            try
            {
                if (m_reader == null)
                {
                    Stream stream = File.OpenRead(m_fileName);
                    m_reader = new BinaryReader(stream);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected void CloseReader()
        {
            if (m_reader != null && !m_openedExtended)
            {
                m_reader.Close();
                m_reader = null;
            }
        }

        /// <summary>
        /// OpenReader must run while the flag is still false; setting the flag first would make
        /// OpenReader return early and leave the reader null.
        /// </summary>
        protected void OpenReaderExtended()
        {
            OpenReader();
            m_openedExtended = true;
        }

        /// <summary>
        /// The flag is cleared first so that CloseReader really closes the stream and nulls it.
        /// </summary>
        protected void CloseReaderExtended()
        {
            m_openedExtended = false;
            CloseReader();
        }
        #endregion
    }
}

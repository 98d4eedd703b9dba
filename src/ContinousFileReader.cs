/*
 * Tails a log file on a background thread and hands each line to MainForm.parse. The constructor
 * opens the file for shared reading, seeks to its end unless the form asks to read from the start,
 * and starts the thread. read then loops until stop clears running, taking each line under a lock
 * on the reader that seekEnd also takes. At end of file it sleeps a second and, the first time,
 * sets Data.UseCurrentTime. When the thread ends, it closes the reader and sets Stopped.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace AODD {
    class ContinousFileReader {
        private StreamReader sr;
        private MainForm mainForm;

        private Thread readThread;

        private Boolean running;
        private Boolean stopped = false;

        private Boolean oldLinesDone = false;

        public ContinousFileReader(String fileName, MainForm mainForm) {
            try {
                // FileShare.ReadWrite lets another process keep writing the log while it is read.
                FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                this.sr = new StreamReader(fs);
                if (!mainForm.ReadLogFromStart) {
                    // Nothing has been read through the StreamReader yet, so seeking the stream
                    // needs no buffer discard.
                    fs.Seek(0, SeekOrigin.End);
                }

                this.mainForm = mainForm;
                readThread = new Thread(read);
                running = true;
                readThread.Start();
            }catch (DirectoryNotFoundException) {
                 MessageBox.Show("Logfile not found:\n" + fileName, "DoomDump", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (FileNotFoundException) {
                 MessageBox.Show("Logfile not found:\n" + fileName, "DoomDump", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex) {
                 MessageBox.Show("Logfile could not be opened:\n" + fileName + "\n" + ex.Message, "DoomDump", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        ~ContinousFileReader() {
            if (sr != null) {
                sr.Close();
                sr = null;
            }
        }

        public void seekEnd() {
            // The reader's buffer still holds text from before the seek, so it is dropped too; the
            // lock keeps the reader thread from reading in between.
            lock (this.sr) {
                this.sr.BaseStream.Seek(0, SeekOrigin.End);
                this.sr.DiscardBufferedData();
            }
        }

        private void read() {
            try {
                Data.setParsingStartTime();

                String line;
                int readCount = 0;
                while (running) {
                    lock (this.sr) {
                        line = this.sr.ReadLine();
                    }
                    if (line != null) {
                        // A line that cannot be parsed is skipped, so the rest of the log is still
                        // read.
                        try {
                            this.mainForm.parse(line);
                        } catch (Exception) {
                        }
                        readCount++;
                        // After every 20,000 lines the thread pauses 1.2 seconds and reports the
                        // pause to Data, so a long backlog is parsed in batches.
                        if(readCount == 20000) {
                            Thread.Sleep(1200);
                            Data.addParsingWaitTime(1200);
                            readCount = 0;
                        }
                    } else {
                        if(!oldLinesDone) {
                            Data.UseCurrentTime = true;
                            oldLinesDone = true;
                        }
                        Thread.Sleep(1000);
                        Data.addParsingWaitTime(1000);
                        // The batch count restarts at each end of file.
                        readCount = 0;
                    }
                }
            } catch (Exception ex) {
                // stop clears running before kill aborts the thread, so only a failed read is
                // reported.
                if (running) {
                    MessageBox.Show("Logfile could not be read:\n" + ex.Message, "DoomDump", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            } finally {
                if (sr != null) {
                    sr.Close();
                }
                this.sr = null;
                stopped = true;
            }
        }

        public void stop() {
            running = false;
            
            if (readThread != null) {
                // Waits at most two seconds; the loop sees running only after its current sleep or
                // parse, so it may still be running on return.
                readThread.Join(2000);
            }
        }
        public void kill() {
            
            if (readThread != null) {
                // Thread.Abort raises ThreadAbortException inside read, whose finally block still
                // closes the reader.
                readThread.Abort();
            }
        }

        public Boolean Stopped {
            get { return stopped; }
        }
    }
}

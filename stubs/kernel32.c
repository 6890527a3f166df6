/* Stand-in for Windows' kernel32 console calls, which have no Mono counterpart. A process here
   already writes to the terminal that started it, so each call only reports success.
   Built into libkernel32.so by run.sh. */
int AttachConsole(int processId) { return 1; }
int AllocConsole(void) { return 1; }
int FreeConsole(void) { return 1; }

/* Stand-in for the game's native iOS plugin (reached through DllImport("__Internal")): the ad service,
 * the game-centre sign-in service and the device's region check. Nothing is shown or sent; each call prints
 * one line saying what it did and remembers it, and Stub_LastCall gives back the last line for the host to
 * read. The host sets the device's region with Stub_SetChineseRegion; it is not Chinese until set. */
#include <stdarg.h>
#include <stdio.h>

static char last[512];
static int signingIn;
static int chineseRegion;

static void say(const char *format, ...)
{
	va_list args;
	va_start(args, format);
	vsnprintf(last, sizeof last, format, args);
	va_end(args);
	printf("%s\n", last);
	fflush(stdout);
}

const char *Stub_LastCall(void) { return last; }

void Stub_SetChineseRegion(int chinese) { chineseRegion = chinese; }

int fennodor_if_chinese(void)
{
	say("native: region %s", chineseRegion ? "Chinese" : "not Chinese");
	return chineseRegion ? 1 : 0;
}

int U3D_RemoveADMob(void)
{
	say("native: ads removed");
	return 1;
}

void U3D_Init_GameCenter(void)
{
	signingIn = 1;
	say("native: game centre sign-in started");
}

int U3D_Get_Authentication_State(void)
{
	say("native: sign-in state %d", signingIn ? 2 : 0);
	return signingIn ? 2 : 0;
}

void U3D_Submit_Score(int score, const char *leaderboard) { say("native: score %d sent to %s", score, leaderboard); }

void U3D_Submit_Achievement(const char *achievement) { say("native: achievement %s sent", achievement); }

int U3D_Get_Submit_Score_State(void) { return 2; }

int U3D_Get_Submit_Achievement_State(void) { return 2; }

void U3D_Show_LeaderBoard(const char *leaderboard) { say("native: leaderboard %s shown", leaderboard); }

void U3D_Show_Achievement(void) { say("native: achievements shown"); }

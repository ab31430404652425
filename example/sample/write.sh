#!/bin/sh
date > setup.log
